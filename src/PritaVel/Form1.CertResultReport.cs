/*
 * Switches the main form's buttons, panels and menu items on or off, and shows or hides the
 * device-control panel, based on the current project, device type and selected tabs. Adds up
 * per-item performance test times from the perf tables and formats seconds as clock text. Holds
 * the shared rich-text font state (gRtbFont, gRtbFsize, gRtbFstyle, gRtbFontStr, gRtbColor) that
 * the report writers set before each text run. Builds certification reports by walking a TreeNode
 * hierarchy recursively and appending each tested item's saved .html or .rtf result file. Running
 * totals and the not-tested flag live in rwc and carry across recursive calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;


namespace PritaVel
{        
    public partial class Form1 : Form
    {
        /// <summary>
        /// Applies one enabled state to all project-dependent controls. The state comes from
        /// VALID_PRJ_DUT(), so without a valid project and device, certification, performance,
        /// link-analysis, frame-count and utility controls are all disabled.
        /// </summary>
        void enable_util_menu_buttons()
        {
            if (VALID_PRJ_DUT()) {
                gui_set_cert_config_btns_true();
                set_perf_config_btns_true();

                // The link-analysis config button only needs a project, but the run button also
                // needs a live instrument connection (gRWC5020_IsConnected == 1). It is always off
                // when the instrument label contains "5021P" and the device type is a gateway.
                rwc.Dlg_Enable(BT_LINK_ANA_CFG, true);
                if (GetText(LB_DORRIBEX5020x).Contains("5021P") && GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                    rwc.Dlg_Enable(BT_RUN_LINK, false);
                else
                    rwc.Dlg_Enable(BT_RUN_LINK, rwc.gRWC5020_IsConnected==1);

                // afcnt menu
                rwc.Dlg_Enable(PN_AFCNT, true);
                rwc.Dlg_Enable(PN_FCNT_TITLE, true);
                rwc.Dlg_Enable(PN_UPDATE_FCNT, true);

                // util mfg menu
                rwc.Dlg_Enable(BT_UTIL_MFG_CFG, true);
                rwc.Dlg_Enable(BT_UTIL_FUOTA_CFG, true);
                rwc.Dlg_Enable(BT_UTIL_FUOTA_DORRIBEX_CFG, true);

                // These menu entries are enabled together with the panels above, so device control
                // and remote access are only offered once a project and device are valid.
                rwc.Dlg_MenuEn(dUTControlToolStripMenuItem, true);
                rwc.Dlg_MenuEn(delCurrentDUTToolStripMenuItem1, true);
                rwc.Dlg_MenuEn(controlDUTGWToolStripMenuItem, true);
                rwc.Dlg_MenuEn(remoteByOtherToolStripMenuItem, true);
            } else {
                // Mirror of the enabled branch: every control switched on there is switched off
                // here, so the two lists must be kept in step when controls are added.
                gui_set_cert_config_btns_false();
                set_perf_config_btns_false();

                rwc.Dlg_Enable(BT_LINK_ANA_CFG, false);
                rwc.Dlg_Enable(BT_RUN_LINK, false);

                // afcnt menu
                rwc.Dlg_Enable(PN_AFCNT, false);
                rwc.Dlg_Enable(PN_FCNT_TITLE, false);
                rwc.Dlg_Enable(PN_UPDATE_FCNT, false);

                // util mfg menu
                rwc.Dlg_Enable(BT_UTIL_MFG_CFG, false);
                rwc.Dlg_Enable(BT_UTIL_FUOTA_CFG, false);
                rwc.Dlg_Enable(BT_UTIL_FUOTA_DORRIBEX_CFG, false);

                rwc.Dlg_MenuEn(dUTControlToolStripMenuItem, false);
                rwc.Dlg_MenuEn(delCurrentDUTToolStripMenuItem1, false);
                rwc.Dlg_MenuEn(controlDUTGWToolStripMenuItem, false);
                rwc.Dlg_MenuEn(remoteByOtherToolStripMenuItem, false);
            }
        }

   

        /// <summary>
        /// Only re-runs the graph show/hide logic; nothing is disabled directly here.
        /// </summary>
        void set_perf_per_pow_disable()
        {
            show_hide_perf_per_graph();
        }

        /// <summary>
        /// Report creation starts enabled on real hardware (gDemoUnit == 0) and disabled on a demo
        /// unit.
        /// </summary>
        void set_create_report_bt_enable()
        {
            if (rwc.gDemoUnit == 0) {
                rwc.Dlg_Enable(BT_CREATE_REPORT, true);
            } else {
                rwc.Dlg_Enable(BT_CREATE_REPORT, false);
            }

            // for utility
            if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                // The utility check runs after the demo check, so on the NSG, NSA and MFG utility
                // pages the button stays disabled even on real hardware.
                if (rwc.selected_util_sub == rwc.SUB_UTIL_NSG || rwc.selected_util_sub == rwc.SUB_UTIL_NSA || rwc.selected_util_sub == rwc.SUB_UTIL_MFG)
                    rwc.Dlg_Enable(BT_CREATE_REPORT, false);
            }

    }

        /// <summary>
        /// Redraws the transmit-power, PER and end-device clock graphs in that order.
        /// </summary>
        void invalidate_perf_graphs()
        {
            // An exception from one refresh skips the refreshes after it and is swallowed, so no
            // caller ever sees a graph error.
            try {
                refresh_tpow_graphs();
                refresh_per_graphs();
                refresh_edclk_graphs();
            } catch {

            }
        }


        /// <summary>
        /// Shows the device-control panel only where commands can be sent to the device, then makes
        /// the menu item and checkbox follow the panel.
        /// </summary>
        void set_cmd_2_dut_certi_visible()
        {
            // On the certification tab the panel appears only while the SKT sub-tab is selected.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) {
                if (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab) {
                    rwc.Dlg_Visible(PN_DUT_PORT_CTRL, true);
                }else {
                    rwc.Dlg_Visible(PN_DUT_PORT_CTRL, false);
                }
            } else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) {
                // On the performance tab visibility depends on the operator label text: a label
                // containing "AIoT" or "SKT" shows the panel; any other tab hides it.
                if (GetText(LB_CFG_LORA_OP).Contains("AIoT") || GetText(LB_CFG_LORA_OP).Contains("SKT")) {
                    rwc.Dlg_Visible(PN_DUT_PORT_CTRL, true);
                } else {
                    rwc.Dlg_Visible(PN_DUT_PORT_CTRL, false);
                }
            }else {
                rwc.Dlg_Visible(PN_DUT_PORT_CTRL, false);
            }

            // Reads back the panel's Visible state after it was set so both dependants match it.
            // In Windows Forms this getter also reports false while a parent container is hidden.
            dUTControlToolStripMenuItem.Visible= PN_DUT_PORT_CTRL.Visible;
            CK_SEND_CMD_2_DUT_CERTI.Visible = PN_DUT_PORT_CTRL.Visible;
        }

        /// <summary>
        /// Formats a second count as "HH:MM:SS". Example: 3725 gives 1 h, 2 min, 5 s, so
        /// "01:02:05".
        /// </summary>
        string time_to_string(int sec)
        {
            // Hours wrap at 24, so 90000 seconds (25 h) prints as "01:00:00"; days are dropped.
            int sec1 = sec % 60;
            int min = (sec / 60) % 60;
            int hour = (sec / 3600) % 24;

            // Negative input returns "00:00:00" rather than the negative parts computed above.
            if (sec >= 0) {
                return hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec1.ToString("D2");
            } else {
                return "00:00:00";
            }
        }

        /// <summary>
        /// Sums the tested time of each performance PER item for the receive window matching the
        /// device type and class.
        /// </summary>
        int calc_perf_per_rx1_tested_time()
        {
            int est_time_sum = 0;

            // The loop length comes from the class C end-device table and the same index is used
            // in the other tables, so all of them are read at the same indices.
            for (int i = 0; i < perf.PERF_ITEM_TESTED_RXC_TIME_ED.Length; i++) {
                // For end devices the class label selects the table: class B uses ping-slot times,
                // class C uses RXC times and class A uses RX1 times. A label matching none of them
                // adds nothing.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        est_time_sum += perf.PERF_ITEM_TESTED_PING_TIME_ED[i];
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        est_time_sum += perf.PERF_ITEM_TESTED_RXC_TIME_ED[i];
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                        est_time_sum += perf.PERF_ITEM_TESTED_RX1_TIME_ED[i];

                } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) {
                    // Gateways sum the gateway table element by element; any other device type
                    // leaves the total at 0.
                    est_time_sum += perf.PERF_ITEM_TESTED_TIME_GW[i];
                }
            }

            return est_time_sum;
        }

        /// <summary>
        /// Adds every RX2 end-device item with no device-type check, so gateways get the same
        /// total.
        /// </summary>
        int calc_perf_per_rx2_tested_time()
        {
            int est_time_sum = 0;

            for (int i = 0; i < perf.PERF_ITEM_TESTED_RX2_TIME_ED.Length; i++) {
                est_time_sum += perf.PERF_ITEM_TESTED_RX2_TIME_ED[i];
            }

            return est_time_sum;
        }

        /// <summary>
        /// End devices add every entry of the power table. Gateways take only one fixed entry of
        /// the gateway table. Other types return 0.
        /// </summary>
        int calc_perf_pow_tested_time()
        {
            int est_time_sum = 0;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                for (int i = 0; i < perf.PERF_ITEM_TESTED_POW_TIME_ED.Length; i++) {
                    est_time_sum += perf.PERF_ITEM_TESTED_POW_TIME_ED[i];
                }
            } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) {
                est_time_sum += perf.PERF_ITEM_TESTED_TIME_GW[8];
            }

            return est_time_sum;
        }

        /// <summary>
        /// Only end devices have a clock total; gateways and other types return 0.
        /// </summary>
        int calc_perf_ed_clk_tested_time()
        {
            int est_time_sum = 0;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                for (int i = 0; i < perf.PERF_ITEM_TESTED_CLK_TIME_ED.Length; i++) {
                    est_time_sum += perf.PERF_ITEM_TESTED_CLK_TIME_ED[i];
                }
            }

            return est_time_sum;
        }

        /// <summary>
        /// The fixed-size helpers below set gRtbFsize and rebuild gRtbFont as Consolas. They leave
        /// gRtbFontStr and gRtbFstyle alone, so a later mySetRtbFont(float) rebuilds from the
        /// previous name and style, not from Consolas.
        /// </summary>
        void set_mytext_regular(float fsize)
        {
            gRtbFsize = fsize;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Regular);
        }

        /// <summary>
        /// Same effect as set_mytext_regular.
        /// </summary>
        void set_showtext_regular(float fsize)
        {
            gRtbFsize = fsize;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Regular);
        }

        /// <summary>
        /// Consolas 8 regular.
        /// </summary>
        void set_showtext_regular80()
        {
            gRtbFsize = 8;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Regular);
        }

        /// <summary>
        /// Consolas 10 bold; set_showtext_10_regular is the regular weight at the same size.
        /// </summary>
        void set_showtext_mid_bold()
        {
            gRtbFsize = 10;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Bold);
        }

        void set_showtext_10_regular()
        {
            gRtbFsize = 10;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Regular);
        }

        /// <summary>
        /// Consolas 11 bold.
        /// </summary>
        void set_showtext_11_bold()
        {
            gRtbFsize = 11;
            gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Bold);
        }

        /// <summary>
        /// Appends the report HTML for treeNode and its whole subtree to html and returns the
        /// result; recursive calls pass the text on, so the string grows in tree order. Each item's
        /// saved .html file is read, or its .rtf file is converted, and missing or unticked items
        /// get a gray "Not Tested" line. It also adds each item's elapsed and estimated times to
        /// rwc totals, which it never resets, and shows them in the current-item labels. It returns
        /// "" when the project is invalid or no cert control is found.
        /// </summary>
        string disp_cert_result_open_htmls(RichTextBox TargetRtb, TreeNode treeNode, string FnamePath, string []item_short_fname, string []item_long_fname, int list_numb, string html)
        {
            int disp_item_numb = 0;

            myDebug_msg("disp_cert_result_open_htmls() start");

            // The early returns yield "" rather than the incoming html, so a recursive call that
            // hits them drops everything built so far.
            if (IF_PRJ_VALID() == false)
                return "";

            // The cert control supplies the tree type, per-item times and estimates used for every
            // node below.
            certCtrl cCert = get_cur_certctrl(CERT_SELETIVE);
            if (cCert == null)
                return "";

            // The child enumerator is taken before the node itself is processed; the children are
            // walked after treeNode's own output is appended.
            IEnumerator myEnum = treeNode.Nodes.GetEnumerator();
            int item_idx = 0;

            string Str = treeNode.Text;
            Char myChar = '.';
            string[] words = Str.Split(myChar);

            // cnt counts the dots in a node's text, i.e. its numbering depth, which picks the
            // heading level. Here it is still 0, so treeNode's own heading is written as an h2.
            int cnt = 0;

            try
            {
                disp_item_numb = 0;

                myDebug_msg("disp_cert_result_open_htmls() finding item_name->" + treeNode.Name);

                if (treeNode.Name.Contains("TITLE"))
                {
                    if (cnt == 0)
                    {
                        // rwc.cert_not_tested_flag is left set by the previous item. When that
                        // item was not tested, a leading <br> separates its gray line from the
                        // next heading.
                        if (rwc.cert_not_tested_flag)
                            html = html + "<div><br><h2 style=\"color:navy\">" + treeNode.Text + "</h2></div>";
                        else
                            html = html + "<div><h2 style=\"color:navy\">" + treeNode.Text + "</h2></div>";
                    }
                }
                else
                {
                    if (cnt == 0)
                    {
                        if (rwc.cert_not_tested_flag)
                            html = html + "<div><br><h2 style=\"color:navy\">" + treeNode.Text + "</h2></div>";
                        else
                            html = html + "<div><h2 style=\"color:navy\">" + treeNode.Text + "</h2></div>";
                    }
                    else if (cnt == 1)
                    {
                        if (rwc.cert_not_tested_flag)
                            html = html + "<div><br><h3>" + treeNode.Text + "</h3></div>";
                        else
                            html = html + "<div><h3>" + treeNode.Text + "</h3></div>";
                    }
                    else if (cnt == 2)
                    {
                        html = html + "<div><h3>" + treeNode.Text + "</h3></div>";
                    }
                    else
                    {
                        html = html + "<div><h4>" + treeNode.Text + "</h4></div>";
                    }
                }

                // TITLE nodes only get a heading. Other nodes are looked up in item_short_fname,
                // by visible text for the EU test-case tree and by node Name for all other trees.
                if (treeNode.Name.Contains("TITLE") == false) {

                    // calculate est time
                    if (cCert.Tree == TREE_CERTI_EU_TC)
                        item_idx = find_tested_item_index_by_name(item_short_fname, treeNode.Text, list_numb);
                    else
                        item_idx = find_tested_item_index_by_name(item_short_fname, treeNode.Name, list_numb);

                    myDebug_msg("disp_cert_result_open_htmls() item_idx=" + item_idx);

                    // Index 0 and indexes at or past list_numb count as no match, so nothing is
                    // added for that node.
                    if (item_idx > 0 && item_idx < list_numb) {
                        try {
                            // Each time is added in its own try so that a short time array skips
                            // only that addition and not the report content.
                            rwc.gCurrItemElpsTime += cCert.ItemTestedTime[item_idx];
                        } catch {

                        }

                        try {
                            rwc.gCurrItemEstTime += cCert.ItemTestEstiTime[item_idx];

                        } catch {

                        }

                        // Black and the disabled color mark items that were not selected or could
                        // not be tested; they get a gray line and set the flag for the next
                        // heading.
                        if (treeNode.ForeColor == CERT_DISABLED_COLOR || treeNode.ForeColor == Color.Black)
                        {
                            html += "<h5 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h5><br>";
                            
                            rwc.cert_not_tested_flag = true;
                        }
                        else
                        {
                            rwc.cert_not_tested_flag = false;

                            try
                            {
                                // The file name is FnamePath plus the long item name, so FnamePath
                                // must already end with a path separator.
                                string fname = FnamePath + item_long_fname[item_idx] + ".html";

                                myDebug_msg("disp_cert_result_open_htmls() finding item_name->" + fname);

                                if (File.Exists(fname))
                                {
                                    // 결과 파일이 있는 것만.. 목록에 넣는다.  

                                    // progress bar
                                    int progres_val = (int)(((double)item_idx / (double)list_numb) * 100);
                                    // Progress is the item's position in the list: item 30 of 120
                                    // gives 25. The value is clamped to 0..100.
                                    PRG_CREATING_DOC.Value = progres_val > 100 ? 100 : progres_val < 0 ? 0 : progres_val;

                                    myDebug_msg("disp_cert_result_open_htmls() " + item_idx + " fname=" + fname);
                                    html += File.ReadAllText(fname);
                                    // The replacement runs on the whole accumulated html, not only
                                    // the file just read, so earlier sections are rewritten too.
                                    html = html.Replace("raw-x", "RAW-Off");
                                }
                                else
                                {
                                    // rtf를 html로 변경한다.  
                                    if (File.Exists(fname.Replace(".html", ".rtf"))) {
                                        myDebug_msg("disp_cert_result_open_htmls() no file html-> " + fname + "\n->Converting rtf to html");
                                        // With no .html, an existing .rtf is converted; the
                                        // converter receives the .html name. rwc.gHtmlDocCnt is
                                        // post-incremented so each converted sub-document gets its
                                        // own number.
                                        html = html + convert_cert_rtb_to_html_and_save(rwc.gHtmlDocCnt++, fname);
                                    } else {
                                        rwc.cert_not_tested_flag = true;
                                        html += "<h4 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h4>";
                                        myDebug_msg("disp_cert_result_open_htmls() no file rtf-> " + fname.Replace(".html", ".rtf"));
                                    }
                                }
                            } catch {
                                rwc.cert_not_tested_flag = true;
                                html += "<h4 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h4>";
                            }
                        }
                    }
                }
            }catch { 
            }

            try {
                // Each child is emitted here with the same rules as treeNode above. Its own
                // children are then handled by the recursive call below.
                while (myEnum.MoveNext()) {
                    TreeNode tOb = (TreeNode)myEnum.Current;
                    //for debug//

                    myDebug_msg("disp_cert_result_open_htmls() MoveNext NodeCount=" + tOb.Nodes.Count);


                    Str = tOb.Text;
                    myChar = '.';
                    cnt = Str.Length - Str.Replace(myChar.ToString(), "").Length;

                    //for debug//
                    myDebug_msg("disp_cert_result_open_htmls()1 name=" + tOb.Text + " dots=" + cnt);

                    // Unlike treeNode above, a child TITLE node gets no heading here.
                    if (tOb.Name.Contains("TITLE") == false){
                        if (cnt == 0){
                            if (rwc.cert_not_tested_flag)
                                html = html + "<div><br><h2 style=\"color:navy\">" + tOb.Text + "</h2></div>";
                            else
                                html = html + "<div><h2 style=\"color:navy\">" + tOb.Text + "</h2></div>";
                            
                        } else if (cnt == 1) {
                            if (rwc.cert_not_tested_flag)
                                html = html + "<div><br><h3>" + tOb.Text + "</h3></div>";
                            else
                                html = html + "<div><h3>" + tOb.Text + "</h3></div>";
                        } else if (cnt == 2) {
                            html = html + "<div><h3>" + tOb.Text + "</h3></div>";
                        } else {
                            html = html + "<div><h4>" + tOb.Text + "</h4></div>";
                        }
                    }

                    // Same lookup, time totals and file handling as for treeNode above. Here the
                    // .rtf branch also updates the progress bar, and a lookup miss is logged.
                    if (tOb.Name.Contains("TITLE") == false) {

                        // calculate est time
                        if (cCert.Tree == TREE_CERTI_EU_TC)
                            item_idx = find_tested_item_index_by_name(item_short_fname, tOb.Text, list_numb);
                        else
                            item_idx = find_tested_item_index_by_name(item_short_fname, tOb.Name, list_numb);

                        myDebug_msg("disp_cert_result_open_htmls() item_idx=" + item_idx);

                        if (item_idx > 0 && item_idx < list_numb) {
                            try {
                                rwc.gCurrItemElpsTime += cCert.ItemTestedTime[item_idx];
                            } catch {

                            }

                            try {
                                rwc.gCurrItemEstTime += cCert.ItemTestEstiTime[item_idx];

                            } catch {

                            }

                            if (tOb.ForeColor == CERT_DISABLED_COLOR || tOb.ForeColor == Color.Black) {
                                html += "<h4 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h4>";
                                rwc.cert_not_tested_flag = true;
                            } else {
                                rwc.cert_not_tested_flag = false;

                                // The name is built outside the inner try, so a too-short
                                // item_long_fname throws to the outer catch and ends the loop over
                                // the remaining siblings.
                                string fname = FnamePath + item_long_fname[item_idx] + ".html";
                                myDebug_msg("disp_cert_result_open_htmls() finding item_name->" + fname);

                                try
                                {
                                    if (File.Exists(fname))
                                    {
                                        // 결과 파일이 있는 것만.. 목록에 넣는다.  

                                        // progress bar
                                        int progres_val = (int)(((double)item_idx / (double)list_numb) * 100);
                                        PRG_CREATING_DOC.Value = progres_val > 100 ? 100 : progres_val < 0 ? 0 : progres_val;

                                        myDebug_msg("disp_cert_result_open_htmls() " + item_idx + " fname=" + fname);

                                        html += File.ReadAllText(fname);
                                        html = html.Replace("raw-x", "RAW-Off");
                                    }
                                    else if (File.Exists(fname.Replace(".html", ".rtf"))) {
                                        // progress bar
                                        int progres_val = (int)(((double)item_idx / (double)list_numb) * 100);
                                        // Same 0..100 clamp as for the .html case.
                                        PRG_CREATING_DOC.Value = progres_val > 100 ? 100 : progres_val < 0 ? 0 : progres_val;

                                        myDebug_msg("disp_cert_result_open_htmls() " + item_idx + " fname=" + fname);

                                        // The .html name is passed again, as in the branch above.
                                        html += convert_cert_rtb_to_html_and_save(rwc.gHtmlDocCnt++, fname);

                                    } else {
                                        html += "<h4 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h4>";
                                        rwc.cert_not_tested_flag = true;
                                        myDebug_msg("disp_cert_result_open_htmls() no file rtf-> " + fname.Replace(".html", ".rtf"));
                                    }
                                } catch {
                                    html += "<h4 style=\"color: gray\" > &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Not Tested</h4>";
                                    rwc.cert_not_tested_flag = true;
                                }
                            }
                        } else {
                            myDebug_msg("disp_cert_result_open_htmls() index is out of range " + item_idx);
                        }
                    }

                    // The updated html from the subtree replaces the local string, so output stays
                    // in depth-first order.
                    if (tOb.Nodes.Count > 0) {
                        html = disp_cert_result_open_htmls(TargetRtb, tOb, FnamePath, item_short_fname, item_long_fname, list_numb, html);

                    }

                    if (disp_item_numb==1)
                        html = html + "</div>";
                }

            }
            catch (Exception){
            }

            // Labels show the running rwc totals, including amounts from earlier calls and outer
            // recursion levels.
            LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(rwc.gCurrItemElpsTime);
            LB_ESTI_TIME_CURR_ITEM.Text = time_to_string(rwc.gCurrItemEstTime);
            SetText(TB_STATUS, "");
            return html;
        }

        /// <summary>
        /// Builds report HTML for a subtree from .rtf files only. Each tested item's file is loaded
        /// into RTB_TMP and converted, and the result is appended to html in depth-first order.
        /// Only TITLE nodes get a heading; item nodes contribute only their converted content.
        /// Errors are shown in message boxes tagged err1 to err4, which mark where they were
        /// caught.
        /// </summary>
        string disp_cert_result_as_html(RichTextBox TargetRtb, TreeNode treeNode, string FnamePath, string[] item_short_fname, string[] item_long_fname, int list_numb, string html)
        {            
            myDebug_msg("disp_cert_result_as_html() start");

            if (IF_PRJ_VALID() == false)
                return "";

            certCtrl cCert = get_cur_certctrl(CERT_SELETIVE);
            if (cCert == null)
                return "";

            IEnumerator myEnum = treeNode.Nodes.GetEnumerator();
            int item_idx = 0;

            string Str = treeNode.Text;
            Char myChar = '.';
            string[] words = Str.Split(myChar);

            try
            {
                // Only treeNode's own TITLE heading is written here; child TITLE nodes in the loop
                // below add no heading.
                if (treeNode.Name.Contains("TITLE")) {
                    html = html + "<h3>" + treeNode.Text + "</h3>";
                }

                myDebug_msg("disp_cert_result_as_html() finding item_name->" + treeNode.Name);

                // for DUT
                if (treeNode.Name.Contains("TITLE") == false)
                {
                    if (cCert.Tree == TREE_CERTI_EU_TC)
                        item_idx = find_tested_item_index_by_name(item_short_fname, treeNode.Text, list_numb);
                    else
                        item_idx = find_tested_item_index_by_name(item_short_fname, treeNode.Name, list_numb);

                    myDebug_msg("disp_cert_result_as_html() item_idx=" + item_idx);

                    // An item is included only when its index is in range and the node is not gray
                    // or black (untested). Items without a result file are skipped silently, with
                    // no "Not Tested" text.
                    if (item_idx > 0 && item_idx < list_numb && treeNode.ForeColor != Color.Gray && treeNode.ForeColor != Color.Black)
                    {
                        try
                        {
                            string fname = FnamePath + item_long_fname[item_idx] + ".rtf";
                            myDebug_msg("disp_cert_result_as_html() finding item_name->" + fname);

                            if (File.Exists(fname))
                            {
                                // progress bar
                                int progres_val = (int)(((double)item_idx / (double)list_numb) * 100);
                                PRG_CREATING_DOC.Value = progres_val > 100 ? 100 : progres_val < 0 ? 0 : progres_val;

                                myDebug_msg("disp_cert_result_as_html() " + item_idx + " fname=" + fname);

                                // RTB_TMP is the staging box for the loaded file; the converter is
                                // then called with TargetRtb and a new document number from
                                // rwc.gHtmlDocCnt.
                                RTB_TMP.LoadFile(fname, RichTextBoxStreamType.RichText);
                                SetText(TB_STATUS, "creating sub document..." + item_long_fname[item_idx]);
                                html = html + convert_cert_test_item_rtf_to_html(rwc.gHtmlDocCnt++, TargetRtb);
                            }

                        }
                        catch (Exception e)
                        {
                            // A failure on one item shows a box but does not stop the walk over
                            // the children.
                            MessageBox.Show("disp_cert_result_as_html() err1" + e.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("disp_cert_result_as_html() err2" + e.ToString());
            }

            try
            {
                while (myEnum.MoveNext())
                {
                    TreeNode tOb = (TreeNode)myEnum.Current;
                    //for debug//
                    myDebug_msg("disp_cert_result_as_html() MoveNext NodeCount=" + tOb.Nodes.Count);

                    if (tOb.Name.Contains("TITLE")) {

                    }

                    if (tOb.Name.Contains("TITLE") == false)
                    {
                        if (cCert.Tree == TREE_CERTI_EU_TC)
                            item_idx = find_tested_item_index_by_name(item_short_fname, tOb.Text, list_numb);
                        else
                            item_idx = find_tested_item_index_by_name(item_short_fname, tOb.Name, list_numb);

                        myDebug_msg("disp_cert_result_as_html() item_idx=" + item_idx);

                        // In the loop the untested check uses CERT_DISABLED_COLOR instead of gray.
                        if (item_idx > 0 && item_idx < list_numb && tOb.ForeColor != CERT_DISABLED_COLOR && tOb.ForeColor != Color.Black)
                        {
                            // for DUT
                            string fname = FnamePath + item_long_fname[item_idx] + ".rtf";
                            myDebug_msg("disp_cert_result_as_html() finding item_name->" + fname);

                            try
                            {
                                if (File.Exists(fname))
                                {
                                    // progress bar
                                    int progres_val = (int)(((double)item_idx / (double)list_numb) * 100);
                                    PRG_CREATING_DOC.Value = progres_val > 100 ? 100 : progres_val < 0 ? 0 : progres_val;

                                    myDebug_msg("disp_cert_result_as_html() " + item_idx + " fname=" + fname);

                                    RTB_TMP.LoadFile(fname, RichTextBoxStreamType.RichText);
                                    SetText(TB_STATUS, "creating sub document..." +item_long_fname[item_idx]);
                                    html = html + convert_cert_test_item_rtf_to_html(rwc.gHtmlDocCnt++, TargetRtb);
                                }

                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("disp_cert_result_as_html() err3" + e.ToString());
                            }
                        }
                    }

                    if (tOb.Nodes.Count > 0)
                    {
                        // Recursion passes the accumulated html down and takes back the extended
                        // text.
                        html = disp_cert_result_as_html(TargetRtb, tOb, FnamePath, item_short_fname, item_long_fname, list_numb, html);
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("disp_cert_result_as_html() err4" + e.ToString());
            }

            SetText(TB_STATUS, "");
            return html;
        }


        /// <summary>
        /// Writes the result text for a subtree straight into TargetRtb, not HTML, copying each
        /// tested item's .rtf file in depth-first order. Returns early, writing nothing, when the
        /// project is invalid.
        /// </summary>
        void disp_cert_result_in_showbox(RichTextBox TargetRtb, TreeNode treeNode, string FnamePath, string[] item_short_name, string[] item_long_fname, int list_numb)
        {
            if (IF_PRJ_VALID() == false) {
                myDebug_msg("disp_cert_result_in_showbox() IF_PRJ_VALID() " + treeNode.Text);
                return;
            }
           
            IEnumerator myEnum = treeNode.Nodes.GetEnumerator();
            int item_idx = 0;   
            int disp_numb = 0;

            myDebug_msg("disp_cert_result_in_showbox() start" + treeNode.Text);

            try {
                if (treeNode.Name.Contains("TITLE")) {

                } else {

                }

                myDebug_msg("disp_cert_result_in_showbox() finding item_name->" + treeNode.Text);

                set_showtext_regular(10);

                // This lookup always uses the node's visible text, whatever the tree type.
                item_idx = find_tested_item_index_by_name(item_short_name, treeNode.Text, list_numb);

                if (item_idx > 0 && item_idx < list_numb)
                {
                    myAddText(TargetRtb, SHOWBOX_TEXT, treeNode.Text + "\n\n");

                    // Gray or black nodes get "Not Tested"; others have their result file copied
                    // in.
                    if (treeNode.ForeColor != Color.Gray && treeNode.ForeColor != Color.Black)
                    {
                        try {
                            disp_numb = read_file_copy_rtb(FnamePath + item_long_fname[item_idx] + ".rtf", TargetRtb);
                        } catch { 
                            disp_numb = -1;
                        }

                        // read_file_copy_rtb reports failure with a nonzero return, which adds a
                        // failure line under the item.
                        if (disp_numb != 0) {
                            myAddText(TargetRtb, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Fail to the result file\n\n\n");
                        }
                    }
                    else
                    {
                        myAddText(TargetRtb, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Not Tested\n\n\n");
                    }
                }
            } catch {

            }

            // for RG itme 
            try
            {
                while (myEnum.MoveNext())
                {
                    TreeNode tOb = (TreeNode)myEnum.Current;

                    if (tOb.Name.Contains("TITLE")) {

                    } else {

                    }

                    set_showtext_regular(10);

                    string Str = treeNode.Text;
                    Char myChar = '.';
                    string[] words = Str.Split(myChar);
                    int defC = words.Length;
                    string spaceStr = "";

                    // Every child's text is written as a heading before any checks, including
                    // TITLE nodes and nodes with no matching item.
                    myAddText(TargetRtb, SHOWBOX_TEXT, spaceStr + tOb.Text + "\n\n");

                    if (tOb.Name.Contains("TITLE") == false)
                    {
                        item_idx = find_tested_item_index_by_name(item_short_name, tOb.Text, list_numb);

                        if (item_idx > 0 && item_idx < list_numb)
                        {
                            // The disabled color gives "Not available item", black gives "Not
                            // Tested", and any other color means the item ran and its file is
                            // copied.
                            if (tOb.ForeColor == CERT_DISABLED_COLOR) {
                                myAddText(TargetRtb, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Not available item\n\n\n");

                            } else if (tOb.ForeColor != Color.Black) {
                                string fname = FnamePath + item_long_fname[item_idx] + ".rtf";

                                try {
                                    // RTB_TMP is cleared before each copy.
                                    SetText(RTB_TMP, "");
                                    disp_numb = read_file_copy_rtb(fname, TargetRtb);
                                } catch {
                                    disp_numb = -1;
                                }

                                if (disp_numb != 0)
                                    myAddText(TargetRtb, SHOWBOX_TEXT, rwc.REPORT_INDENT + fname + "\n\t\t : Fail to the result file\n\n\n");

                            }
                            else
                            {
                                myAddText(TargetRtb, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Not Tested\n\n\n");
                            }
                        }
                    }
                    if (tOb.Nodes.Count > 0)
                    {
                        // Depth-first: a child's subtree is fully written before its next sibling.
                        disp_cert_result_in_showbox(TargetRtb, tOb, FnamePath, item_short_name, item_long_fname, list_numb);
                    }
                }
            }
            catch { 
            }
        }

        /// <summary>
        /// Changes only the shared text color; gRtbFont is not rebuilt.
        /// </summary>
        void mySetRtbFont(Color color)
        {
            gRtbColor = color;
        }

        /// <summary>
        /// Rebuilds gRtbFont at the new size from the stored name and style; the other overloads
        /// use the Font default unit, which is also points.
        /// </summary>
        void mySetRtbFont(float fsize)
        {
            gRtbFsize = fsize;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle, GraphicsUnit.Point);
        }

        /// <summary>
        /// Keeps the current size and replaces name and style.
        /// </summary>
        void mySetRtbFont(string fontstr, FontStyle style)
        {
            gRtbFstyle = style;
            gRtbFontStr = fontstr;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);
        }        

        void mySetRtbFont(string fontstr)
        {
            gRtbFontStr = fontstr;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);
        }

        /// <summary>
        /// Sets name, size and style together and leaves the colors as they were.
        /// </summary>
        void mySetRtbFont(string fontstr, float fsize, FontStyle style)
        {
            gRtbFsize = fsize;
            gRtbFstyle = style;
            gRtbFontStr = fontstr;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);
        }

        void mySetRtbFont(string fontstr, float fsize, FontStyle style, Color color)
        {
            gRtbColor = color;
            gRtbFsize = fsize;
            gRtbFstyle = style;
            gRtbFontStr = fontstr;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);
        }

        /// <summary>
        /// The full form, which also sets the background color; no other overload touches
        /// gRtbBackColor.
        /// </summary>
        void mySetRtbFont(string fontstr, float fsize, FontStyle style, Color forecolor, Color backcolor)
        {
            gRtbColor = forecolor;
            gRtbBackColor = backcolor;
            gRtbFsize = fsize;
            gRtbFstyle = style;
            gRtbFontStr = fontstr;
            gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);
        }

        /// <summary>
        /// Maps a cert category to the cert control that holds its tree, times and estimates. For
        /// regional tests rwc.gCert104_TC_Sel 0 to 4 picks one of five controls, and any other
        /// value falls back to myCertRg.
        /// </summary>
        certCtrl get_cur_certctrl(int type)
        {
            // The selective type follows the main menu: the certification menu uses the regional
            // choice; any other menu gives the FUOTA control.
            if (type == CERT_SELETIVE) {
                if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT) {
                    if (rwc.gCert104_TC_Sel == 0)
                        return myCertRg;
                    else if (rwc.gCert104_TC_Sel == 1)
                        return myCertRgReTX;
                    else if(rwc.gCert104_TC_Sel == 2)
                        return myCertRgSimil;
                    else if (rwc.gCert104_TC_Sel == 3)
                        return myCertRgApack;
                    else if (rwc.gCert104_TC_Sel == 4)
                        return myCertRgEdur;
                    else
                        return myCertRg;

                } else {
                    return myCertFt;
                }
            }  else if (type == CERT_REGIONAL) {
                // Explicit regional request, same 0 to 4 mapping as above whatever the main menu
                // shows.
                if (rwc.gCert104_TC_Sel==0)
                    return myCertRg;
                else if (rwc.gCert104_TC_Sel == 1)
                    return myCertRgReTX;
                else if (rwc.gCert104_TC_Sel == 2)
                    return myCertRgSimil;
                else if (rwc.gCert104_TC_Sel == 3)
                    return myCertRgApack;
                else if (rwc.gCert104_TC_Sel == 4)
                    return myCertRgEdur;
                else
                    return myCertRg;
            }            else if (type == CERT_FUOTA) {
                return myCertFt;
            }
            // Any other type gives null, which every caller in this document checks before use.
            return null;
        }

        /// <summary>
        /// Writes the report heading into richTextBox1: an underlined bold title with the region,
        /// then the test category line for title_idx.
        /// </summary>
        void display_certi_report_result_title(int title_idx)
        {
            certCtrl cCert = get_cur_certctrl(CERT_SELETIVE);
            if (cCert == null)
                return;

            myDebug_msg("display_certi_report_result_title() Adding title");
            myAddText(richTextBox1, SHOWBOX_TEXT, "\n\t\t");
            // Each font call changes the shared state before the text after it, so the order of
            // font and text calls is what styles each run.
            mySetRtbFont("Calibri", 20, FontStyle.Underline | FontStyle.Bold, Color.DarkBlue);
            myAddText(richTextBox1, SHOWBOX_TEXT, "PRE-CERTIFICATION TEST RESULT (" + cCert.RegionStr + ")" + "\n\n");
            string testCateStr = cCert.get_cert_test_category_str(title_idx);
            mySetRtbFont("Calibri", 14.5f, FontStyle.Regular, Color.Black);
            myAddText(richTextBox1, SHOWBOX_TEXT, testCateStr);
            // Ends by leaving the shared font at 8.25 regular black, so text written next uses
            // that style unless the caller sets another.
            mySetRtbFont("Calibri", 8.25f, FontStyle.Regular, Color.Black);
            myDebug_msg("display_certi_report_result_title() Adding title done");            
        }        
    }
}
