/*
 * Moves the selective-certification parameter panels into view and fills them from the current
 * certification control object, copies edited values back into that object, loads a project INI to
 * rebuild the device list, lists bitmap captures in a folder, resets test timing state and picks
 * the certification version string. The setup and save methods for a region come in pairs keyed by
 * the same tree index: setup reads certCtrl fields into numeric controls, save writes them back,
 * and both return early when get_cur_certctrl yields null. Panels are hidden by moving them to an
 * off-screen position such as (20, -300) rather than by toggling visibility. Flags on rwc are
 * raised around bulk UI updates and lowered afterwards; the SK flag in particular makes
 * cert_save_sk_test_params ignore the value changes that the setup method itself causes.
 */
using CefSharp;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;

namespace PritaVel {
    public partial class Form1 {
        /// <summary>
        /// Calls set_fuota_params_invis first, then compares item_idx against the FUOTA_CERTI_*
        /// indexes of the current control and moves the matching panel or panels into the
        /// GRB_FUOTA_CONFIG group while setting its title. Items 1.1 and 2.1 add nothing after that
        /// call, and an index that matches no case gets the same result.
        /// </summary>
        private void setup_fuota_certi_test_params_text(int item_idx) {
            myDebug_msg("setup_fuota_certi_test_params_text() " + item_idx.ToString());
            set_fuota_params_invis();
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;
            if (cur.FUOTA_CERTI_01_01 == item_idx) {
            }
            else if (cur.FUOTA_CERTI_01_02 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [1.2]");
                // Only X is set to 11; Y is taken from the panel's current location, so its
                // vertical slot stays as laid out.
                PN_FUOTA_1_2_APP_PARAMS.Location = new System.Drawing.Point(11, PN_FUOTA_1_2_APP_PARAMS.Location.Y);
            }
            else if (cur.FUOTA_CERTI_02_01 == item_idx) {
            }
            else if (cur.FUOTA_CERTI_02_02 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [2.2]");
                PN_FUOTA_2_2_RST_TIME_PARAM.Location = new System.Drawing.Point(11, PN_FUOTA_2_2_RST_TIME_PARAM.Location.Y);
            }
            else if (cur.FUOTA_CERTI_02_03 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [2.3]");
                PN_FUOTA_2_3_FW_VER_PARAM.Location = new System.Drawing.Point(11, PN_FUOTA_2_3_FW_VER_PARAM.Location.Y);
            }
            else if (cur.FUOTA_CERTI_03_01 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [3.1]");
                // For 3.1 the fragment count is editable and the binary-open panel is hidden,
                // while the multicast panel takes the top slot at (11, 22).
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, true);
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, false);
                rwc.Dlg_SetPos(PN_FUOTA_5_1_MULTC_PARAMS, new Point(11, 22));
            }
            else if (cur.FUOTA_CERTI_03_02 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [3.2]");
                rwc.Dlg_SetPos(PN_FUOTA_5_1_MULTC_PARAMS, new Point(11, 22));
            }
            else if (cur.FUOTA_CERTI_04_01 == item_idx) {
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [4.1]");
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, true);
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, false);
                rwc.Dlg_SetPos(PN_FUOTA_3_1_FRAG_PARAMS, new Point(11, 22));
            }
            
            else if (cur.FUOTA_CERTI_05_01 == item_idx) {
                // The "[5.1]" suffix is dropped when the RWC FUOTA utility tab is selected. The
                // binary-open panel is shown, the fragment count is disabled, and two panels are
                // stacked: fragmentation at y = 22 with multicast below it at y = 133.
                SetText(GRB_FUOTA_CONFIG, TAB_UTIL_SUB.SelectedTab==TAB_UTIL_FUOTA_DORRIBEX? "TEST PARAMETER": "TEST PARAMETER [5.1]");
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, true);
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, false);
                rwc.Dlg_SetPos(PN_FUOTA_3_1_FRAG_PARAMS, new Point(11, 22));
                rwc.Dlg_SetPos(PN_FUOTA_5_1_MULTC_PARAMS, new Point(11, 133));
            }
        }

        /// <summary>
        /// The title uses the idx-th child of the tree's first node, so idx must be within that
        /// node's children or Nodes[idx] throws. For indices 3, 15 and 16 the panel is shown at (4,
        /// 22) and loaded with the stored target PER, power and packet count. Every other index
        /// parks it at (20, -300). These are the same indices cert_save_as_test_params saves.
        /// </summary>
        private void setup_as_certi_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;
            LB_AS_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_AS_TC.Nodes[0].Nodes[idx].Text + "]";
            if (idx == 3 || idx == 15 || idx == 16) {
                rwc.Dlg_SetPos(PN_AS_CERTI_PARAM, new Point(4, 22));
                set_decimal_val(NUM_AS_PARAM_RX_TARGET_PER, cur.AS_CERTI_RX12_TARGET_PER);
                set_decimal_val(NUM_AS_PARAM_RX_TARGET_POW, cur.AS_CERTI_RX12_TARGET_POW)  ;
                set_decimal_val(NUM_AS_PARAM_RX_PACKET_NUM, cur.AS_CERTI_RX12_PACKET_NUM);
                return;
            }
            rwc.Dlg_SetPos(PN_AS_CERTI_PARAM, new Point(20, -300));

        }

        /// <summary>
        /// Same pattern as the AS setup, using indices 4, 13 and 14, which match
        /// cert_save_kr_test_params.
        /// </summary>
        private void setup_kr_certi_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;
            LB_KR_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_KR_TC.Nodes[0].Nodes[idx].Text + "]";
            if (idx == 4 || idx==13 || idx==14) {
                rwc.Dlg_SetPos(PN_KR_CERTI_PARAM, new Point(4, 22));
                set_decimal_val(NUM_KR_PARAM_RX_TARGET_PER, cur.KR_CERTI_RX12_TARGET_PER);
                set_decimal_val(NUM_KR_PARAM_RX_TARGET_POW, cur.KR_CERTI_RX12_TARGET_POW);
                set_decimal_val(NUM_KR_PARAM_RX_PACKET_NUM, cur.KR_CERTI_RX12_PACKET_NUM);
                return;
            }
            rwc.Dlg_SetPos(PN_KR_CERTI_PARAM, new Point(20, -300));

        }
        private void setup_all_certi_test_params(int idx) { }
        /// <summary>
        /// Level 1 refreshes only the title, through setup_fuota_certi_test_params_text_ato_title
        /// with the control's Title_idx. Any other level resolves an item index from the form's
        /// Name through get_index_using_short_str and lays out panels with
        /// setup_fuota_certi_test_params_text.
        /// </summary>
        private void setup_fuota_certi_test_params(int Level) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (Level == 1) {
                setup_fuota_certi_test_params_text_ato_title(cur.Title_idx);
                return;
            }
            setup_fuota_certi_test_params_text(cur.get_index_using_short_str(this.Name));
        }
        /// <summary>
        /// Both SK panels are parked off-screen first, so at most one ends up visible. The RX1 and
        /// RX2 cases share the PN_SKT_CERTI_18_PARAM controls and differ only in whether the
        /// SK_CERTI_17_* or SK_CERTI_18_* values feed them. The cases are matched against the
        /// control's CERT_SKT_* indexes rather than fixed numbers.
        /// </summary>
        private void setup_sk_certi_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            // While this is 1, cert_save_sk_test_params does nothing, so the shared controls are
            // never written back while they hold a mix of old and newly loaded values.
            rwc.gSkParamChanging_Flag = 1; /* inorder to prevent call event function */
            rwc.Dlg_SetPos(PN_SKT_CERTI_18_PARAM, new Point(20, -300));
            rwc.Dlg_SetPos(PN_SKT_CERTI_POW_PARAM, new Point(20, -300));
            LB_SKT_CERTI_PARAM_TITLE.Text = TREE_CERTI_SK_TC.Nodes[0].Nodes[idx].Text;
            if (idx == cur.CERT_SKT_PER_RX1_IDX) {
                rwc.Dlg_SetPos(PN_SKT_CERTI_18_PARAM, new Point(4, 22));
                set_decimal_val(NUM_SKT_18_PARAM_PER_DR0, cur.SK_CERTI_17_TARGET_PER);
                set_decimal_val(NUM_SKT_18_PARAM_PACKETS_DR0, cur.SK_CERTI_17_PACKET_NUM);
                // The TARGET_POW arrays need at least six entries, one for each DR0 to DR5
                // control.
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR0, cur.SK_CERTI_17_TARGET_POW[0]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR1, cur.SK_CERTI_17_TARGET_POW[1]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR2, cur.SK_CERTI_17_TARGET_POW[2]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR3, cur.SK_CERTI_17_TARGET_POW[3]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR4, cur.SK_CERTI_17_TARGET_POW[4]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR5, cur.SK_CERTI_17_TARGET_POW[5]);
            }
            else if (idx == cur.CERT_SKT_PER_RX2_IDX) {
                rwc.Dlg_SetPos(PN_SKT_CERTI_18_PARAM, new Point(4, 22));
                set_decimal_val(NUM_SKT_18_PARAM_PER_DR0, cur.SK_CERTI_18_TARGET_PER);
                set_decimal_val(NUM_SKT_18_PARAM_PACKETS_DR0, cur.SK_CERTI_18_PACKET_NUM);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR0, cur.SK_CERTI_18_TARGET_POW[0]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR1, cur.SK_CERTI_18_TARGET_POW[1]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR2, cur.SK_CERTI_18_TARGET_POW[2]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR3, cur.SK_CERTI_18_TARGET_POW[3]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR4, cur.SK_CERTI_18_TARGET_POW[4]);
                set_decimal_val(NUM_SKT_18_PARAM_POW_DR5, cur.SK_CERTI_18_TARGET_POW[5]);
            }
            else if (idx == cur.CERT_SKT_POW_IDX) {
                rwc.Dlg_SetPos(PN_SKT_CERTI_POW_PARAM, new Point(4, 22));
                // The MIN and MAX arrays need at least eight entries, indices 0 to 7, each pair
                // feeding one min/max control pair.
                set_decimal_val(SKT_TXPOW_MIN_0, cur.SK_CERTI_POW_MIN[0]);
                set_decimal_val(SKT_TXPOW_MAX_0, cur.SK_CERTI_POW_MAX[0]) ;
                set_decimal_val(SKT_TXPOW_MIN_1, cur.SK_CERTI_POW_MIN[1]);
                set_decimal_val(SKT_TXPOW_MAX_1, cur.SK_CERTI_POW_MAX[1])   ;
                set_decimal_val(SKT_TXPOW_MIN_2, cur.SK_CERTI_POW_MIN[2]);
                set_decimal_val(SKT_TXPOW_MAX_2, cur.SK_CERTI_POW_MAX[2])  ;
                set_decimal_val(SKT_TXPOW_MIN_3, cur.SK_CERTI_POW_MIN[3]);
                set_decimal_val(SKT_TXPOW_MAX_3, cur.SK_CERTI_POW_MAX[3]);
                set_decimal_val(SKT_TXPOW_MIN_4, cur.SK_CERTI_POW_MIN[4]);
                set_decimal_val(SKT_TXPOW_MAX_4, cur.SK_CERTI_POW_MAX[4])  ;
                set_decimal_val(SKT_TXPOW_MIN_5, cur.SK_CERTI_POW_MIN[5]);
                set_decimal_val(SKT_TXPOW_MAX_5, cur.SK_CERTI_POW_MAX[5])  ;
                set_decimal_val(SKT_TXPOW_MIN_6, cur.SK_CERTI_POW_MIN[6]);
                set_decimal_val(SKT_TXPOW_MAX_6, cur.SK_CERTI_POW_MAX[6])  ;
                set_decimal_val(SKT_TXPOW_MIN_7, cur.SK_CERTI_POW_MIN[7]);
                set_decimal_val(SKT_TXPOW_MAX_7, cur.SK_CERTI_POW_MAX[7])  ;
            }
            else {
                rwc.Dlg_SetPos(PN_SKT_CERTI_18_PARAM, new Point(20, -300));
                rwc.Dlg_SetPos(PN_SKT_CERTI_POW_PARAM, new Point(20, -300));
            }
            // Cleared only after every control is loaded, so later edits by the user are saved
            // again.
            rwc.gSkParamChanging_Flag = 0;
        }

        /// <summary>
        /// Copies edited values into the control by tree index: 1 gives the 2.4 receive delay; 2, 9
        /// and 10 give RX target power, PER and packet count; 6 gives the 7.1 RX1 data-rate offset,
        /// RX2 data-rate combo index and RX2 frequency index; 7 gives the 8.1 receive delay. Unlike
        /// the other region save methods it has no gAtest_flag check. The (int) casts truncate
        /// toward zero, so 12.7 is stored as 12.
        /// </summary>
        private void cert_save_us_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (1 == idx)
                cur.US_CERTI_02_04_RCV_DELAY = (int)this.NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value;
            else if (2 == idx || 9 == idx || 10 == idx) {
                cur.US_CERTI_RX12_TARGET_POW = (int)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_RX_TARGET_POW);
                cur.US_CERTI_RX12_TARGET_PER = (double)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_RX_TARGET_PER);
                cur.US_CERTI_RX12_PACKET_NUM = (int)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_RX_PACKET_NUM);
            }
            else if (6 == idx) {
                cur.US_CERTI_07_01_RX1_DR_OFS =  (int)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS);
                cur.US_CERTI_07_01_RX2_DR = rwc.Dlg_GetCbIdx(CB_US_CERTI_PARAM_07_01_RX2_DR);
                cur.US_CERTI_07_01_RX2_FRQ_IDX = (int)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX);
            }
            else if (7 == idx) {
                cur.US_CERTI_08_01_RCV_DELAY = (int)rwc.Dlg_GetNumVal(NUM_US_CERTI_PARAM_08_01_RCV_DELAY);
            }
        }
        /// <summary>
        /// Saves only while gAtest_flag is 0 and only for indices 2, 10 and 11. PER and power keep
        /// their fractional part as double, while the packet count is truncated to int.
        /// </summary>
        private void cert_save_in_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (rwc.gAtest_flag == 0) {
                if (idx == 2 || idx == 10 || idx == 11) {
                    cur.IN_CERTI_RX12_TARGET_PER = (double)rwc.Dlg_GetNumVal(NUM_IN_PARAM_RX_TARGET_PER);
                    cur.IN_CERTI_RX12_TARGET_POW = (double)rwc.Dlg_GetNumVal(NUM_IN_PARAM_RX_TARGET_POW);
                    cur.IN_CERTI_RX12_PACKET_NUM = (int)rwc.Dlg_GetNumVal(NUM_IN_PARAM_RX_PACKET_NUM);
                }
            }
        }
        /// <summary>
        /// Uses the same indices, 3, 15 and 16, that setup_as_certi_test_params loads, so a panel
        /// that is shown is also the one that is saved.
        /// </summary>
        private void cert_save_as_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (rwc.gAtest_flag == 0) {
                if (idx == 3 || idx == 15 || idx == 16) {
                    cur.AS_CERTI_RX12_TARGET_PER = (double)rwc.Dlg_GetNumVal(NUM_AS_PARAM_RX_TARGET_PER);
                    cur.AS_CERTI_RX12_TARGET_POW = (double)rwc.Dlg_GetNumVal(NUM_AS_PARAM_RX_TARGET_POW);
                    cur.AS_CERTI_RX12_PACKET_NUM = (int)rwc.Dlg_GetNumVal(NUM_AS_PARAM_RX_PACKET_NUM);
                }
            }
        }
        /// <summary>
        /// Uses indices 4, 13 and 14, matching setup_kr_certi_test_params, and is skipped while
        /// gAtest_flag is nonzero.
        /// </summary>
        private void cert_save_kr_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (rwc.gAtest_flag == 0) {
                if (idx == 4 || idx == 13 || idx == 14) {
                    cur.KR_CERTI_RX12_TARGET_PER = (double)rwc.Dlg_GetNumVal(NUM_KR_PARAM_RX_TARGET_PER);
                    cur.KR_CERTI_RX12_TARGET_POW = (double)rwc.Dlg_GetNumVal(NUM_KR_PARAM_RX_TARGET_POW); ;
                    cur.KR_CERTI_RX12_PACKET_NUM = (int)rwc.Dlg_GetNumVal(NUM_KR_PARAM_RX_PACKET_NUM);
                }
            }
        }
        private void cert_save_fuota_test_params(int idx) {
        }

        /// <summary>
        /// Saves only when gAtest_flag is 0 and no SK setup is in progress. The shared DR0 to DR5
        /// controls go into the _17 arrays for the RX1 index and into the _18 arrays for the RX2
        /// index. The power index stores eight min/max pairs. Each decimal control value is
        /// converted to double.
        /// </summary>
        private void cert_save_sk_test_params(int idx) {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return;

            if (rwc.gAtest_flag == 0 && rwc.gSkParamChanging_Flag == 0) {
                if (idx == cur.CERT_SKT_PER_RX1_IDX) {
                    cur.SK_CERTI_17_TARGET_PER = (double)this.NUM_SKT_18_PARAM_PER_DR0.Value; ;
                    cur.SK_CERTI_17_PACKET_NUM = (int)this.NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                    cur.SK_CERTI_17_TARGET_POW[0] = (double)this.NUM_SKT_18_PARAM_POW_DR0.Value;
                    cur.SK_CERTI_17_TARGET_POW[1] = (double)this.NUM_SKT_18_PARAM_POW_DR1.Value;
                    cur.SK_CERTI_17_TARGET_POW[2] = (double)this.NUM_SKT_18_PARAM_POW_DR2.Value;
                    cur.SK_CERTI_17_TARGET_POW[3] = (double)this.NUM_SKT_18_PARAM_POW_DR3.Value;
                    cur.SK_CERTI_17_TARGET_POW[4] = (double)this.NUM_SKT_18_PARAM_POW_DR4.Value;
                    cur.SK_CERTI_17_TARGET_POW[5] = (double)this.NUM_SKT_18_PARAM_POW_DR5.Value;
                }
                else if (idx == cur.CERT_SKT_PER_RX2_IDX) {
                    cur.SK_CERTI_18_TARGET_PER = (double)this.NUM_SKT_18_PARAM_PER_DR0.Value; ;
                    cur.SK_CERTI_18_PACKET_NUM = (int)this.NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                    cur.SK_CERTI_18_TARGET_POW[0] = (double)this.NUM_SKT_18_PARAM_POW_DR0.Value;
                    cur.SK_CERTI_18_TARGET_POW[1] = (double)this.NUM_SKT_18_PARAM_POW_DR1.Value;
                    cur.SK_CERTI_18_TARGET_POW[2] = (double)this.NUM_SKT_18_PARAM_POW_DR2.Value;
                    cur.SK_CERTI_18_TARGET_POW[3] = (double)this.NUM_SKT_18_PARAM_POW_DR3.Value;
                    cur.SK_CERTI_18_TARGET_POW[4] = (double)this.NUM_SKT_18_PARAM_POW_DR4.Value;
                    cur.SK_CERTI_18_TARGET_POW[5] = (double)this.NUM_SKT_18_PARAM_POW_DR5.Value;
                }
                else if (idx == cur.CERT_SKT_POW_IDX) {
                    cur.SK_CERTI_POW_MIN[0] = (double)this.SKT_TXPOW_MIN_0.Value;
                    cur.SK_CERTI_POW_MAX[0] = (double)this.SKT_TXPOW_MAX_0.Value;
                    cur.SK_CERTI_POW_MIN[1] = (double)this.SKT_TXPOW_MIN_1.Value;
                    cur.SK_CERTI_POW_MAX[1] = (double)this.SKT_TXPOW_MAX_1.Value;
                    cur.SK_CERTI_POW_MIN[2] = (double)this.SKT_TXPOW_MIN_2.Value;
                    cur.SK_CERTI_POW_MAX[2] = (double)this.SKT_TXPOW_MAX_2.Value;
                    cur.SK_CERTI_POW_MIN[3] = (double)this.SKT_TXPOW_MIN_3.Value;
                    cur.SK_CERTI_POW_MAX[3] = (double)this.SKT_TXPOW_MAX_3.Value;
                    cur.SK_CERTI_POW_MIN[4] = (double)this.SKT_TXPOW_MIN_4.Value;
                    cur.SK_CERTI_POW_MAX[4] = (double)this.SKT_TXPOW_MAX_4.Value;
                    cur.SK_CERTI_POW_MIN[5] = (double)this.SKT_TXPOW_MIN_5.Value;
                    cur.SK_CERTI_POW_MAX[5] = (double)this.SKT_TXPOW_MAX_5.Value;
                    cur.SK_CERTI_POW_MIN[6] = (double)this.SKT_TXPOW_MIN_6.Value;
                    cur.SK_CERTI_POW_MAX[6] = (double)this.SKT_TXPOW_MAX_6.Value;
                    cur.SK_CERTI_POW_MIN[7] = (double)this.SKT_TXPOW_MIN_7.Value;
                    cur.SK_CERTI_POW_MAX[7] = (double)this.SKT_TXPOW_MAX_7.Value;
                }
            }
        }
        /// <summary>
        /// Places the wait panel at the form's centre offset by (-110, -62) and then shows it; for
        /// a 1000 x 700 form that gives (390, 288).
        /// </summary>
        private void popup_wait_win() { set_comp_pos(PN_WAIT_WINDOW, Size.Width / 2 - 110, Size.Height / 2 - 62); show_panel(PN_WAIT_WINDOW); }
        private void popup_wait_win_report() { popup_wait_win(); }
        /// <summary>
        /// Removal only moves the panel off-screen to x = -510, keeping the same Y as the popup.
        /// </summary>
        private void remov_wait_win_sub() { set_comp_pos(PN_WAIT_WINDOW, -510, Size.Height / 2 - 62); }
        private async void remov_wait_win() { remov_wait_win_sub(); }
        private void cert_save_cert_dummy_params(int idx) {
        }
        /// <summary>
        /// Shows the wait panel and raises both rwc flags. It reads LAST_DUT_NAME and NUM_DUT from
        /// PRJ_INFO into PrjData, then refills CB_DUT_LIST from DUT_NAME_0 to DUT_NAME_{n-1} in the
        /// DUT_NAME section. Each stage catches and logs its own exceptions, so a missing file or
        /// key leaves the earlier PrjData values in place and the method still reaches the final
        /// cleanup.
        /// </summary>
        private void open_ini_prj(string prj_path_name) {
            myDebug_msg("open_ini_prj()\npath=" + prj_path_name);
            popup_wait_win();
            rwc.gOpeningPrjIniFlag = 1;
            rwc.gUpdating_dut_list_flag = 1;
            ini myIni = new ini();

            try {
                // If INIFile throws, the error is logged, the wait window and flags are cleared,
                // and no project data is read.
                myIni.INIFile(prj_path_name);
                myDebug_msg("open_ini_prj() INIFile() sucess");
            }
            catch (Exception ex) {
                myDebug_msg("open_ini_prj() err in INIFile()\n" + ex);
                remov_wait_win();
                rwc.gOpeningPrjIniFlag = 0;
                rwc.gUpdating_dut_list_flag = 0;
                return;
            }

            /* read all sections and set UI */
            try {
                int i = 0, num_dut = 0; string dut_section_name = ""; string last_dut_name = ""; int Rsize = 1;

                try {
                    last_dut_name = myIni.IniReadValue("PRJ_INFO", "LAST_DUT_NAME", "NONE");
                    PrjData.DutName = last_dut_name;
                    myDebug_msg("open_ini_prj() 1 last_dut_name=" + last_dut_name);
                }
                catch (Exception ex1) { myDebug_msg("open_ini_prj() 1 " + ex1.ToString()); }

                try {
                    // The int default of 0 is returned for a missing key. If the read throws,
                    // PrjData.num_dut keeps its previous value, and Rsize's initial 1 appears only
                    // in the log.
                    Rsize = myIni.IniReadValue("PRJ_INFO", "NUM_DUT", 0);
                    PrjData.num_dut = Rsize;
                    myDebug_msg("LAST_DUT_NAME=" + PrjData.DutName + "\tNUM_DUT=" + Rsize);
                }
                catch (Exception ex2) { myDebug_msg("open_ini_prj() 2 " + ex2.ToString()); }

                // The list is cleared and the combo text is set to the last DUT name only when
                // NUM_DUT is positive. With zero DUTs the existing entries stay as they are.
                if (PrjData.num_dut > 0) {
                    if (CB_DUT_LIST.Items.Count > 0) {
                        CB_DUT_LIST.Items.Clear();
                        CB_DUT_LIST.Text = "";
                    }
                    CB_DUT_LIST.Text = PrjData.DutName;
                }

                for (i = 0; i < PrjData.num_dut; i++) {
                    // Values equal to "NONE", the default for a missing key, and empty values are
                    // skipped, but the loop still runs num_dut times. For example, NUM_DUT = 3
                    // with DUT_NAME_1 absent adds entries 0 and 2.
                    dut_section_name = myIni.IniReadValue("DUT_NAME", "DUT_NAME_" + i.ToString(), "NONE");
                    if (!dut_section_name.Equals("NONE") && dut_section_name.Length > 0) {
                        try {
                            CB_DUT_LIST.Items.Add(dut_section_name);
                        }
                        catch (Exception ex3) { }
                        myDebug_msg(dut_section_name);
                    }
                }
            }
            catch (Exception ex4) { myDebug_msg("open_ini_prj() Fail to read project data\n\n" + ex4); }
            // Reached whether or not reading succeeded, because every exception above is caught.
            remov_wait_win();
            rwc.gOpeningPrjIniFlag = 0;
            rwc.gUpdating_dut_list_flag = 0;
        }

        /// <summary>
        /// Takes the text after the last backslash or slash (Mono lists paths with slashes) and
        /// returns it when the text after its last dot matches ext ignoring case, otherwise "". For
        /// example, ("C:\\cap\\a.BMP", "bmp") returns "a.BMP". A name without a dot is compared
        /// whole against ext.
        /// </summary>
        private string find_name(string str, string ext) {
            string[] stodata = str.Split("\\/".ToCharArray());
            string ret = stodata[stodata.Length - 1];

            string[] stodata2 = ret.Split(".".ToCharArray());
            try {
                if (stodata2[stodata2.Length - 1].ToLower().Equals(ext.ToLower()))
                    return ret;
                else
                    return "";
            }
            catch (Exception) { return ""; }
        }
        /// <summary>
        /// Returns the text after the last dot of the final backslash segment, keeping its case.
        /// With no dot the whole file name comes back, so "C:\\cap\\readme" gives "readme".
        /// </summary>
        private string find_ext(string str) {
            string[] stodata = str.Split("\\".ToCharArray());
            string ret = stodata[stodata.Length - 1];

            string[] stodata2 = ret.Split(".".ToCharArray());
            ret = stodata2[stodata2.Length - 1];

            return ret;
        }
        /// <summary>
        /// Lists the names of files in path whose extension is exactly "bmp" or "BMP"; a mixed-case
        /// extension such as "Bmp" fails this test. Any exception, such as a missing directory, is
        /// swallowed after the list has been cleared, which leaves the list empty and the count
        /// label unchanged.
        /// </summary>
        private void update_bmp_list(string path) {
            string[] files;
            int i = 0;

            try {
                LST_CAPT_BMP.Items.Clear();
                files = System.IO.Directory.GetFiles(path);
                if (files.Length > 0) {
                    for (i = 0; i < files.Length; i++) {
                        if (find_ext(files[i]).Equals("bmp") || find_ext(files[i]).Equals("BMP")) {
                            LST_CAPT_BMP.Items.Add(find_name(files[i], "bmp"));
                        }
                    }
                }
                // A count of 0 shows "No file", 1 shows "1 file", and 3 shows "3 files".
                if (LST_CAPT_BMP.Items.Count == 0) LB_CAPT_BMP_NUM.Text = "No file";
                else if (LST_CAPT_BMP.Items.Count == 1) LB_CAPT_BMP_NUM.Text = LST_CAPT_BMP.Items.Count.ToString() + " file";
                else LB_CAPT_BMP_NUM.Text = LST_CAPT_BMP.Items.Count.ToString() + " files";
            }
            catch { }
        }

        /// <summary>
        /// Blanks the begin, finish and elapsed-time strings on myCertFt when it exists, and on
        /// perf for the PER, LBT and NRT tests. perf has no null check here, so it must already
        /// exist.
        /// </summary>
        private void clear_cert_tested_datetime_text() {
            if (myCertFt != null) {
                myCertFt.TestBeginDate = "";
                myCertFt.TestFinishDate = "";
                myCertFt.ElapsedTimeStr = "";
            }
            if (myCertFt != null) {
                myCertFt.TestBeginDate = "";
                myCertFt.TestFinishDate = "";
                myCertFt.ElapsedTimeStr = "";
            }
            perf.PerTestBeginDate = "";
            perf.PerTestFinishDate = "";
            perf.PerElapsedTimeStr = "";
            perf.LbtBeginDate = ""; perf.LbtFinishDate = ""; perf.LbtElapsedTimeStr = "";
            perf.NrtBeginDate = "";  perf.NrtFinishDate = ""; perf.NrtElapsedTimeStr  = "" ;
        }

        /// <summary>
        /// Zeros the planned and tested time for every item. The ED arrays need at least
        /// NUM_ED_PER_TEST_ITEM entries and the power arrays at least NUM_POW_ED_TEST_ITEM. The LBT
        /// and non-regulatory loops are bounded by the TEST array's Length, so each TESTED array
        /// must be at least that long.
        /// </summary>
        private void Clear_dut_perf_test_time() {
            int i = 0;
            for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++) {
                perf.PERF_ITEM_TEST_PING_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_PING_TIME_ED[i] = 0;
                perf.PERF_ITEM_TEST_RXC_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_RXC_TIME_ED[i] = 0;
                perf.PERF_ITEM_TEST_RX1_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_RX1_TIME_ED[i] = 0;
                perf.PERF_ITEM_TEST_RX2_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_RX2_TIME_ED[i] = 0;
                perf.PERF_ITEM_TEST_CLK_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_CLK_TIME_ED[i] = 0;
            }

            for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++) {
                perf.PERF_ITEM_TEST_POW_TIME_ED[i] = 0;
                perf.PERF_ITEM_TESTED_POW_TIME_ED[i] = 0;
            }

            for (i = 0; i < perf.PERF_ITEM_TEST_LBT.Length; i++) {
                perf.PERF_ITEM_TEST_LBT[i] = 0;
                perf.PERF_ITEM_TESTED_LBT[i] = 0;
            }

            for (i = 0; i < perf.PERF_ITEM_TEST_NON_REG.Length; i++) {
                perf.PERF_ITEM_TEST_NON_REG[i] = 0;
                perf.PERF_ITEM_TESTED_NON_REG[i] = 0;
            }

            // Runs NUM_GW_PER_TEST_ITEM + 1 times, so the GW arrays need one slot more than the
            // item count; with 5 items, indices 0 to 5 are cleared.
            for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM + 1; i++) {
                perf.PERF_ITEM_TEST_TIME_GW[i] = 0;
                perf.PERF_ITEM_TESTED_TIME_GW[i] = 0;
            }

            // Resets the totals and the begin and finish dates. The elapsed-time strings are left
            // to clear_cert_tested_datetime_text. The four time labels are then reset to
            // "00:00:00" through SetText.
            perf.gPerfPerTotElapsedTime = 0;
            perf.gPerfLbtTotElapsedTime = 0;
            perf.gPerfNonRegTotElapsedTime = 0;
            perf.PerTestBeginDate = "";
            perf.PerTestFinishDate = "";
            perf.LbtBeginDate = "";
            perf.LbtFinishDate = "";
            perf.NrtBeginDate = "";
            perf.NrtFinishDate = "";

            SetText(LB_ELAPSED_TIME_CURR_ITEM, "00:00:00");
            SetText(LB_ESTI_TIME_CURR_ITEM, "00:00:00");
            SetText(LB_ELAPSED_TIME_TOTAL, "00:00:00");
            SetText(LB_ESTI_TIME_TOTAL, "00:00:00");
        }

        private void Clear_cert_test_time_4_new_dut() {
            Clear_dut_perf_test_time();
        }
        /// <summary>
        /// Colours criteria black when stop &lt;= criteria &lt;= start and red otherwise. For
        /// example, with start -60 and stop "-120", a criteria of -90 is black and -50 is red.
        /// Decimal.Parse throws FormatException when stop.Text is not a number, such as an empty
        /// box.
        /// </summary>
        private void check_invalid_sens_cri_range(NumericUpDown criteria, NumericUpDown start, TextBox stop) {
            if (criteria.Value <= start.Value && criteria.Value >= Decimal.Parse(stop.Text)) { criteria.ForeColor = Color.Black; }
            else criteria.ForeColor = Color.Red;
        }

        /// <summary>
        /// Maps the current control's IdNum to a PrjData version string, returning "" when there is
        /// no control or the id is not listed. The ALL region returns the new string only when
        /// gALL_REGION_VER is exactly "1.6". The retransmission and similar-region variants always
        /// use the new string, while the APACK, EDUR, class B, class C and FUOTA variants each have
        /// their own.
        /// </summary>
        private string get_cert_version_str() {
            certCtrl cur = get_cur_certctrl(CERT_SELETIVE);
            if (cur == null) return "";
            if (cur.IdNum == CERTI_ENUM_EU) {
                // For EU, a region label containing "1.0.2" or "1.0.3" selects EU_VER_STR_102; any
                // other label, including an empty one, selects EU_VER_STR_104.
                if (LB_CFG_REGION.Text.Contains("1.0.2") || LB_CFG_REGION.Text.Contains("1.0.3")) return PrjData.EU_VER_STR_102;
                else return PrjData.EU_VER_STR_104;

            }
            else if (cur.IdNum == CERTI_ENUM_US) return PrjData.US_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_AS) return PrjData.AS_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_KR) return PrjData.KR_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_IN) return PrjData.IN_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_SK) return PrjData.SK_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_ALL) { if (this.gALL_REGION_VER.Equals("1.6")) return PrjData.ALL_VER_STR_NEW; else return PrjData.ALL_VER_STR_OLD; }
            else if (cur.IdNum == CERTI_ENUM_ALL_RETX) return PrjData.ALL_VER_STR_NEW;
            else if (cur.IdNum == CERTI_ENUM_ALL_SIMIL) return PrjData.ALL_VER_STR_NEW;
            else if (cur.IdNum == CERTI_ENUM_ALL_APACK) return PrjData.ALL_VER_STR_NEW_FUOTA;
            else if (cur.IdNum == CERTI_ENUM_ALL_EDUR) return PrjData.ALL_VER_STR_RELAY;
            else if (cur.IdNum == CERTI_ENUM_CLS_B) return PrjData.CLS_B_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_CLS_C) return PrjData.CLS_C_VER_STR;
            else if (cur.IdNum == CERTI_ENUM_FUOTA) return PrjData.FUOTA_VER_STR;
            else return "";
        }
    }
}
