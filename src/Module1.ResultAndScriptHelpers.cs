/*
 * Maps integer test results (1, -1, 0 and anything else) to label colours, plain text and RTF
 * table-row fragments. It also keeps a "USER_DEFINED" entry in combo boxes, filters key presses,
 * reorders top-level tree nodes, and pulls the command, the parameter or a pipe-separated field
 * out of script strings. Other helpers snap numeric spinners to divisors of 180 or 360, check
 * dotted IPv4 strings and map channel-group labels to indices. The rest draw a rounded rectangle
 * and an output-versus-input power chart. The methods keep no fields of their own; they act only
 * on the controls, graphics, strings or caller-owned memory passed in.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

internal partial class Module1
{

    /// <summary>
    /// Uses the same code convention as get_result_text_ato_value, so colour and text agree: 1
    /// gives blue (PASS), -1 red (FAIL), 0 black (NOT TESTED), and any other value sky blue.
    /// </summary>
    internal static void set_result_text_color(int result, Label label)
    {
        if (result == -1)
        {
            Color color = Color.Red;
            label.ForeColor = color;
        }
        else if (result == 1)
        {
            Color color = Color.Blue;
            label.ForeColor = color;
        }
        else if (result == 0)
        {
            Color color = Color.Black;
            label.ForeColor = color;
        }
        else
        {
            Color color = Color.SkyBlue;
            label.ForeColor = color;
        }
    }

    /// <summary>
    /// The case-sensitive substring checks run in order and the first hit wins, so a string holding
    /// both "FAIL" and "PASS" turns red. "NO" matches "NOT TESTED", which gives black, the same
    /// colour as result 0, but it also matches any other text containing "NO".
    /// </summary>
    internal static void set_result_text_color_ato_str(string str, Label label)
    {
        Color color;
        if (str.Contains("FAIL"))
        {
            color = Color.Red;
            label.ForeColor = color;
        }
        else if (str.Contains("PASS"))
        {
            color = Color.Blue;
            label.ForeColor = color;
        }
        else if (str.Contains("NO"))
        {
            color = Color.Black;
            label.ForeColor = color;
        }
        else
        {
            color = Color.SkyBlue;
            label.ForeColor = color;
        }
    }

    /// <summary>
    /// Ends the cell the caller has open, writes a one-space cell, then the result cell, and closes
    /// the row with \row, so the caller's row has three cells. Unknown codes get ten blanks, the
    /// same length as "NOT TESTED".
    /// </summary>
    internal static string get_result_text_for_table(int result)
    {
        string text;
        if (result == 1)
        {
            text = "\\cell " + " " + "\\cell " + "   PASS" + "\\cell \\row ";
        }
        else if (result == -1)
        {
            text = "\\cell " + " " + "\\cell " + "   FAIL" + "\\cell \\row ";
        }
        else if (result == 0)
        {
            text = "\\cell " + " " + "\\cell " + "NOT TESTED" + "\\cell \\row ";
        }
        else
        {
            text = "\\cell " + " " + "\\cell " + "          " + "\\cell \\row ";
        }
        return text;
    }

    /// <summary>
    /// Codes other than 0, 1 and -1 yield a single space rather than an empty string.
    /// </summary>
    internal static string get_result_text_ato_value(int result)
    {
        string text;
        if (result == 0)
        {
            text = "NOT TESTED";
        }
        else if (result == 1)
        {
            text = "PASS";
        }
        else if (result == -1)
        {
            text = "FAIL";
        }
        else
        {
            text = " ";
        }
        return text;
    }

    /// <summary>
    /// Each item whose text contains "USER_DEFINED" triggers a removal of the exact string
    /// "USER_DEFINED"; removing a value that is not present leaves the list unchanged.
    /// </summary>
    internal static void remove_user_define_item_from_cb(ComboBox CB)
    {
        int selectedIndex = CB.SelectedIndex;
        for (int i = 0; i < CB.Items.Count; i++)
        {
            if (CB.Items[i].ToString().Contains("USER_DEFINED"))
            {
                CB.Items.Remove("USER_DEFINED");
            }
        }
        // The entry is appended last by add_user_define_item_to_cb, so if it was selected the old
        // index now points past the end. Example: four items with index 3 selected; after removal
        // the count is 3, 3 > 2, and the selection moves to index 2. An index of -1 never passes
        // this test.
        if (selectedIndex > CB.Items.Count - 1)
        {
            CB.SelectedIndex = selectedIndex - 1;
        }
    }

    /// <summary>
    /// Appends the entry only when no item already contains the text, so repeated calls leave a
    /// single copy at the end of the list.
    /// </summary>
    internal static void add_user_define_item_to_cb(ComboBox CB)
    {
        int found = 0;
        for (int i = 0; i < CB.Items.Count; i++)
        {
            if (CB.Items[i].ToString().Contains("USER_DEFINED"))
            {
                found = 1;
                break;
            }
        }
        if (found == 0)
        {
            CB.Items.Add("USER_DEFINED");
        }
    }

	/// <summary>
	/// Draws in red with a 2-pixel pen. Each straight edge is shortened by r at both ends, and each
	/// corner gets a quarter arc in a 2r square. GDI+ measures angles clockwise from the positive x
	/// axis, so 180–270 is top-left, 270–360 top-right, 0–90 bottom-right and 90–180 bottom-left.
	/// Example: x=10, y=10, width=100, r=5 draws the top edge from 15 to 105, with the top-right
	/// arc box spanning x 100 to 110.
	/// </summary>
	internal static void draw_round_rect(Graphics g, int x, int y, int width, int height, int r)
	{
		Pen pen = null;
		pen = new Pen(Color.Red);
		pen.Width = 2f;
		g.DrawLine(pen, (float)(x + r), (float)y, (float)(x - r + width), (float)y);
		g.DrawArc(pen, x, y, r * 2, r * 2, 180, 90);
		g.DrawLine(pen, (float)(x + r), (float)(y + height), (float)(x - r + width), (float)(y + height));
		g.DrawArc(pen, x + width - r - r, y, r * 2, r * 2, 270, 90);
		g.DrawLine(pen, (float)x, (float)(y + r), (float)x, (float)(y + height - r));
		g.DrawArc(pen, x + width - r - r, y + height - r - r, r * 2, r * 2, 0, 90);
		g.DrawLine(pen, (float)(x + width), (float)(y + r), (float)(x + width), (float)(y + height - r));
		g.DrawArc(pen, x, y + height - r - r, r * 2, r * 2, 90, 90);
		pen.Dispose();
	}

	/// <summary>
	/// For KeyPress handlers: every character outside '0' to '9', control characters included, is
	/// marked handled, so the text box discards it.
	/// </summary>
	internal static void check_num_valid(KeyPressEventArgs e)
	{
		char c = e.KeyChar;
		if (c < '0' || c > '9')
		{
			e.Handled = true;
		}
	}

	/// <summary>
	/// Letters, digits and the listed characters pass through. Everything else is marked handled
	/// and dropped.
	/// </summary>
	internal static void check_char_valid(KeyPressEventArgs e)
	{
		char c = e.KeyChar;
		if (c >= 'A' && c <= 'Z')
		{
			return;
		}
		if (c >= 'a' && c <= 'z')
		{
			return;
		}
		if (c >= '0' && c <= '9')
		{
			return;
		}
		switch (c)
		{
		// The control codes accepted here are Ctrl+C (0x03), Backspace (0x08), Ctrl+Z (0x1A),
		// Escape (0x1B) and DEL (0x7F).
		case '\u0003':
		case '\b':
		case '\u001a':
		case '\u001b':
		case ' ':
		case '(':
		case ')':
		case '+':
		case '-':
		case '.':
		case '=':
		case '@':
		case '[':
		case ']':
		case '_':
		case '{':
		case '}':
		case '\u007f':
			return;
		}
		e.Handled = true;
	}

    /// <summary>
    /// Dir 0 moves the selected node one place up and dir 1 one place down; any other value leaves
    /// canMove at 0 and does nothing. Only root nodes move; for a child node the method just
    /// focuses the tree. At least two root nodes and a selection are required.
    /// </summary>
    internal static void TreeItem_UpDown(int dir, TreeView myTREE)
    {
        TreeView treeView = null;
        if (myTREE.Nodes.Count < 2 || myTREE.SelectedNode == null)
        {
            return;
        }
        int canMove = 0;
        int canMoveNode = 0;
        if (dir == 0)
        {
            if (myTREE.SelectedNode.Index > 0)
            {
                canMove = 1;
            }
            else
            {
                canMove = 0;
            }
        }
        else if (dir == 1)
        {
            if (myTREE.SelectedNode.Index < myTREE.Nodes.Count - 1)
            {
                canMove = 1;
            }
            else
            {
                canMove = 0;
            }
        }
        // The move is a remove followed by an insert at index±1. Example with A,B,C and B
        // selected: moving up removes B (A,C) and inserts it at 0, giving B,A,C. Moving down
        // removes B and inserts it at 2, giving A,C,B.
        if (canMove != 0)
        {
            if (myTREE.Nodes.Count > 1)
            {
                try
                {
                    TreeNode selectedNode = myTREE.SelectedNode;
                    TreeNode parent = selectedNode.Parent;
                    treeView = selectedNode.TreeView;
                    // Child nodes are never reordered; only focus is restored.
                    if (parent != null)
                    {
                        myTREE.SelectedNode.TreeView.Focus();
                    }
                    else if (selectedNode.TreeView.Nodes.Contains(selectedNode))
                    {
                        // For a root node this index equals SelectedNode.Index, but it is re-read
                        // from the owning tree's root collection that RemoveAt and Insert act on.
                        int index = treeView.Nodes.IndexOf(selectedNode);
                        if (dir == 0)
                        {
                            if (index > 0)
                            {
                                canMoveNode = 1;
                            }
                            else
                            {
                                canMoveNode = 0;
                            }
                        }
                        else if (dir == 1)
                        {
                            if (index < myTREE.Nodes.Count - 1)
                            {
                                canMoveNode = 1;
                            }
                            else
                            {
                                canMoveNode = 0;
                            }
                        }
                        if (canMoveNode != 0)
                        {
                            treeView.Nodes.RemoveAt(index);
                            if (dir == 0)
                            {
                                treeView.Nodes.Insert(index - 1, selectedNode);
                                // The selection is rebuilt from the tree's current selection
                                // through PrevNode or NextNode after the insert. Any exception in
                                // the move or reselection is caught and ignored, leaving the tree
                                // as it stood at that point.
                                myTREE.SelectedNode = treeView.SelectedNode.PrevNode;
                                if (index < myTREE.Nodes.Count - 1)
                                {
                                    myTREE.SelectedNode = treeView.SelectedNode.PrevNode;
                                }
                            }
                            else if (dir == 1)
                            {
                                treeView.Nodes.Insert(index + 1, selectedNode);
                                myTREE.SelectedNode = treeView.SelectedNode.NextNode;
                            }
                            myTREE.SelectedNode.TreeView.Focus();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Splits the script line with a space separator and returns the second token only when there
    /// are at least two tokens. Example: "SET 5 6" gives "5" and "SET" gives "". Empty tokens are
    /// kept, so "SET  5" (two spaces) also gives "".
    /// </summary>
    internal static string split_prm_from_script(string CMD_PARAMS)
    {
        string[] array = null;
        string result = null;
        array = null;
        result = "";
        array = CMD_PARAMS.Split(Module1.myStr2CharArr(" "));
        if (array.Length > 1)
        {
            if (array[1].Length > 0)
            {
                result = array[1];
            }
            else
            {
                result = "";
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first token only when a second token exists, so a bare command such as "RESET"
    /// with no parameter gives "", not "RESET".
    /// </summary>
    internal static string split_cmd_from_script(string CMD_PARAMS)
    {
        string[] array = null;
        string result = null;
        array = null;
        result = "";
        array = CMD_PARAMS.Split(Module1.myStr2CharArr(" "));
        if (array.Length > 1)
        {
            if (array[0].Length > 0)
            {
                result = array[0];
            }
            else
            {
                result = "";
            }
        }
        return result;
    }

    /// <summary>
    /// Maps a script command to its MAC command name by substring, and the first match in this
    /// order wins. Several names lose their "_REQ" suffix, for example LINK_ADR_REQ becomes
    /// LINK_ADR. A string with no match gives "".
    /// </summary>
    internal static string find_script_mac(string myCMD)
    {
        string result = null;
        result = "";
        if (myCMD.Contains("DEVICE_STATUS"))
        {
            result = "DEV_STATUS";
        }
        else if (myCMD.Contains("LINK_ADR_REQ"))
        {
            result = "LINK_ADR";
        }
        else if (myCMD.Contains("DUTY_CYCLE"))
        {
            result = "DUTY_CYCLE";
        }
        else if (myCMD.Contains("RX_PARAM_SETUP"))
        {
            result = "RX_PARAM_SETUP";
        }
        else if (myCMD.Contains("TX_PARAM_SETUP"))
        {
            result = "TX_PARAM_SETUP";
        }
        else if (myCMD.Contains("NEW_CHANNEL"))
        {
            result = "NEW_CHANNEL";
        }
        else if (myCMD.Contains("RX_TIMING_SETUP"))
        {
            result = "RX_TIMING_SETUP";
        }
        else if (myCMD.Contains("DL_CHANNEL"))
        {
            result = "DL_CHANNEL";
        }
        else if (myCMD.Contains("ACTIVATE_TM") && !myCMD.Contains("DEACTIVATE_TM"))
        {
            result = "ACTIVATE_TM";
        }
        else if (myCMD.Contains("DEACTIVATE_TM"))
        {
            result = "DEACTIVATE_TM";
        }
        else if (myCMD.Contains("CONFIRMED_TM") && !myCMD.Contains("UNCONFIRMED_TM"))
        {
            result = "CONFIRMED_TM";
        }
        else if (myCMD.Contains("UNCONFIRMED_TM"))
        {
            result = "UNCONFIRMED_TM";
        }
        else if (myCMD.Contains("ECHO_REQUEST_TM"))
        {
            result = "ECHO_REQUEST_TM";
        }
        else if (myCMD.Contains("TRIGGER_JOIN_REQ_TM"))
        {
            result = "TRIGGER_JOIN_REQ_TM";
        }
        else if (myCMD.Contains("ENABLE_CW_MODE_TM"))
        {
            result = "ENABLE_CW_MODE_TM";
        }
        else if (myCMD.Contains("BEACON_FREQ"))
        {
            result = "BEACON_FREQ";
        }
        else if (myCMD.Contains("PING_SLOT_CH_REQ"))
        {
            result = "PING_SLOT_CH";
        }
        else if (myCMD.Contains("FORCE_REJOIN_REQ"))
        {
            result = "FORCE_REJOIN";
        }
        else if (myCMD.Contains("REJOIN_SETUP_REQ"))
        {
            result = "REJOIN_SETUP";
        }
        else if (myCMD.Contains("ADR_SETUP_REQ"))
        {
            result = "ADR_SETUP";
        } else if (myCMD.Contains("USER_DEFINED"))
        {
            result = "USER_DEFINED";
        }
        return result;
    }

    /// <summary>
    /// Snaps the spinner to a divisor of 180, searching in the direction the user moved it from
    /// prv_val. Example: 10→11 searches up; 180 % 11 ≠ 0, so it settles on 12. Going 12→11 searches
    /// down and settles on 10. The downward search always ends by 1 at worst. Upward from above 180
    /// no divisor exists, and a value of 0 throws DivideByZeroException, so the spinner's range
    /// must stay within 1 to 180.
    /// </summary>
    internal static void validate_theta_step_value(NumericUpDown NUM, int prv_val)
    {
        int step;
        if ((int)NUM.Value > prv_val)
        {
            step = 1;
        }
        else
        {
            step = -1;
        }
        int value = (int)NUM.Value;
        while (180 % value != 0)
        {
            value += step;
        }
        NUM.Value = value;
    }

    /// <summary>
    /// Same search against 360. Example: 7 reached from 6 rises to 8 (360/8 = 45), and 7 reached
    /// from 8 falls to 6. The value must stay within 1 to 360 for the loop to end.
    /// </summary>
    internal static void validate_phi_step_value(NumericUpDown NUM, int prv_val)
    {
        int step;
        if ((int)NUM.Value > prv_val)
        {
            step = 1;
        }
        else
        {
            step = -1;
        }
        int value = (int)NUM.Value;
        while (360 % value != 0)
        {
            value += step;
        }
        NUM.Value = value;
    }

    /// <summary>
    /// Splits on '|' and clamps the index instead of failing. Example with "A|B|C": idx 1 gives
    /// "B", idx 5 gives the last field "C", and idx -2 gives the first field "A". An empty string
    /// yields one empty field.
    /// </summary>
    internal static string get_info_from_cmd_params(int idx, string myCMD)
    {
        string[] array = null;
        string result = null;
        array = null;
        result = "";
        array = myCMD.Split(Module1.myStr2CharArr("|"));
        try
        {
            int index;
            if (idx >= array.Length)
            {
                index = array.Length - 1;
            }
            else if (idx < 0)
            {
                index = 0;
            }
            else
            {
                index = idx;
            }
            idx = index;
            result = array[idx];
        }
        catch (Exception)
        {
        }
        return result;
    }

	/// <summary>
	/// Puts the caret at the end and scrolls to it before pasting, so the clipboard content lands
	/// after the existing text. The linefeed is then appended and the box scrolled again to keep
	/// the new end in view.
	/// </summary>
	internal static void cpy_clipbd_paste_to_rtb(RichTextBox RTB, string linefeed)
	{
		RTB.SelectionStart = RTB.Text.Length;
		RTB.ScrollToCaret();
		RTB.Paste();
		RTB.AppendText(linefeed);
		RTB.ScrollToCaret();
	}

	/// <summary>
	/// Shows the text length and the caret's distance from the end. Example: 12 characters with the
	/// caret at 9 displays "12(pos3)". Both branches produce the same format.
	/// </summary>
	internal static void disp_pos_ato_TEXT(TextBox TB, Label LB)
	{
		if (TB.Text.Length < 2)
		{
			int pos = TB.Text.Length - TB.SelectionStart;
			LB.Text = TB.Text.Length.ToString() + "(pos" + pos.ToString() + ")";
			return;
		}
		int pos2 = TB.Text.Length - TB.SelectionStart;
		LB.Text = TB.Text.Length.ToString() + "(pos" + pos2.ToString() + ")";
	}

	internal static bool validate_ip(string IPADDR)
	{
		string pattern = null;
		Regex regex = null;
		bool isValid = false;
		pattern = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
		regex = new Regex(pattern);
		if (IPADDR == "")
		{
			isValid = false;
		}
		else
		{
			isValid = regex.IsMatch(IPADDR);
		}
		return isValid;
	}

    /// <summary>
    /// For LoRa, each eight-channel block maps to its first channel divided by 8: "00~07" gives 0
    /// and "88~95" gives 11. For ICA, "1A1" to "4A2" give 0 to 7 and "1B1" to "4B2" give 8 to 15.
    /// Unmatched text or another OP returns 0, the same as the first group. LoRa is tested first.
    /// </summary>
    internal static int get_cn_grp_idx(string OP, string ch_grp)
    {
        int result = 0;
        if (OP.Contains("LoRa"))
        {
            if (ch_grp.Contains("00~07"))
            {
                result = 0;
            }
            else if (ch_grp.Contains("08~15"))
            {
                result = 1;
            }
            else if (ch_grp.Contains("16~23"))
            {
                result = 2;
            }
            else if (ch_grp.Contains("24~31"))
            {
                result = 3;
            }
            else if (ch_grp.Contains("32~39"))
            {
                result = 4;
            }
            else if (ch_grp.Contains("40~47"))
            {
                result = 5;
            }
            else if (ch_grp.Contains("48~55"))
            {
                result = 6;
            }
            else if (ch_grp.Contains("56~63"))
            {
                result = 7;
            }
            else if (ch_grp.Contains("64~71"))
            {
                result = 8;
            }
            else if (ch_grp.Contains("72~79"))
            {
                result = 9;
            }
            else if (ch_grp.Contains("80~87"))
            {
                result = 10;
            }
            else if (ch_grp.Contains("88~95"))
            {
                result = 11;
            }
        }
        else if (OP.Contains("ICA"))
        {
            if (ch_grp.Contains("1A1"))
            {
                result = 0;
            }
            else if (ch_grp.Contains("1A2"))
            {
                result = 1;
            }
            else if (ch_grp.Contains("2A1"))
            {
                result = 2;
            }
            else if (ch_grp.Contains("2A2"))
            {
                result = 3;
            }
            else if (ch_grp.Contains("3A1"))
            {
                result = 4;
            }
            else if (ch_grp.Contains("3A2"))
            {
                result = 5;
            }
            else if (ch_grp.Contains("4A1"))
            {
                result = 6;
            }
            else if (ch_grp.Contains("4A2"))
            {
                result = 7;
            }
            else if (ch_grp.Contains("1B1"))
            {
                result = 8;
            }
            else if (ch_grp.Contains("1B2"))
            {
                result = 9;
            }
            else if (ch_grp.Contains("2B1"))
            {
                result = 10;
            }
            else if (ch_grp.Contains("2B2"))
            {
                result = 11;
            }
            else if (ch_grp.Contains("3B1"))
            {
                result = 12;
            }
            else if (ch_grp.Contains("3B2"))
            {
                result = 13;
            }
            else if (ch_grp.Contains("4B1"))
            {
                result = 14;
            }
            else if (ch_grp.Contains("4B2"))
            {
                result = 15;
            }
        }
        return result;
    }

    /// <summary>
    /// Draws a grid of num_pow+1 cells on each axis, each cell worth steppow dB. Each record sits
    /// at base + freq*14000 + sf*2000 + step*20 bytes and is read as floats: [0] a valid flag, [1]
    /// the input level, [2] the measured output. That layout holds 4 frequencies × 7 SF × 100
    /// twenty-byte steps, so num_pow must stay below 100.
    /// </summary>
    internal unsafe static void draw_gwt_nrt_outpow_vs_inpow(Panel PN, Graphics g, TX_TEST_POWER_PARAM* TXPOW_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, bool show_dot, bool thick, string title_str, float startpow, float steppow, float num_pow)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float marginLeft = 30f;
        float marginTop = 30f;
        float marginRight = 25f;
        float marginBottom = 30f;
        float penWidth;
        if (thick)
        {
            penWidth = 2f;
        }
        else
        {
            penWidth = 1f;
        }
        float pointOffset = 1f;
        float xDivisions = num_pow + pointOffset;
        float yDivisions = num_pow + pointOffset;
        float plotWidth = PN.Size.Width - marginLeft - marginRight;
        float plotHeight = PN.Size.Height - marginTop - marginBottom;
        float left = marginLeft;
        float top = marginTop;
        float right = PN.Size.Width - marginRight;
        float bottom = PN.Size.Height - marginBottom;
        // Example: a 400-pixel-wide panel leaves 345 pixels between the margins; with num_pow 10
        // there are 11 divisions, about 31.4 pixels each.
        float cellWidth = (right - left) / xDivisions;
        float cellHeight = (bottom - top) / yDivisions;
        float xStep = steppow;
        float yStep = steppow;
        float xScale = cellWidth / xStep;
        float yScale = cellHeight / yStep;
        string xAxisLabel = "SIGNAL LEVEL (dBm)";
        g.DrawString("Measured Power", new Font("Calibri", 8f, FontStyle.Bold), Brushes.Black, 21f, 3f);
        g.DrawRectangle(Pens.LightGray, left, top, plotWidth, plotHeight);
        for (int i = 0; (float)i < xDivisions; i++)
        {
            g.DrawLine(Pens.LightGray, left + (float)i * cellWidth, top, left + (float)i * cellWidth, bottom);
        }
        for (int i = 0; (float)i < yDivisions; i++)
        {
            g.DrawLine(Pens.LightGray, left, top + (float)i * cellHeight, right, top + (float)i * cellHeight);
        }
        if (show_legend)
        {
            Module1.draw_gwt_nrt_gen_legend_box_small(g, (int)(left + 10f), (int)(top + 10f), sf_check, freq_check, show_dot, thick);
        }
        // The ±100000 sentinels are replaced by the first reading. Input levels come from every
        // step regardless of the flag, but outputs count only when the flag is 1 and the value is
        // under 1000, which marks a real reading.
        float maxInput = -100000f;
        float minInput = 100000f;
        float maxOutput = -100000f;
        float minOutput = 100000f;
        for (int freq = 0; freq < 4; freq++)
        {
            if (!freq_check[freq])
            {
                continue;
            }
            for (int sf = 0; sf < 7; sf++)
            {
                if (!sf_check[sf])
                {
                    continue;
                }
                for (int step = 0; (float)step < num_pow; step++)
                {
                    float* item = (float*)((byte*)TXPOW_TEST_RESULT + freq * 14000 + sf * 2000 + step * 20);
                    if (minInput > item[1])
                    {
                        minInput = item[1];
                    }
                    if (maxInput < item[1])
                    {
                        maxInput = item[1];
                    }
                    if (item[0] == 1f && item[2] < 1000f && minOutput > item[2])
                    {
                        minOutput = item[2];
                    }
                    if (item[0] == 1f && item[2] < 1000f && maxOutput < item[2])
                    {
                        maxOutput = item[2];
                    }
                }
            }
        }
        float xStart = minInput - steppow;
        // The (int) cast followed by integer division by 100 truncates maxOutput to a whole dB,
        // and one step is added as headroom. Example: 13.47 with steppow 2 gives 13+2 = 15. With
        // no valid reading, yTop comes from the -100000 sentinel.
        float yTop = (float)((int)((double)maxOutput * 100.0) / 100) + steppow;
        // 1000 serves as the break marker. A reading of 1000 or more sets it, so the next point
        // starts a new segment. Records without the flag are skipped by continue and leave the
        // previous point in place, so the line bridges them.
        float prevX = 10000f;
        float prevY = 10000f;
        Pen pen = null;
        for (int freq = 0; freq < 4; freq++)
        {
            if (!freq_check[freq])
            {
                continue;
            }
            for (int sf = 0; sf < 7; sf++)
            {
                if (!sf_check[sf])
                {
                    continue;
                }
                // Colour is picked by SF index 0–6, and each frequency index calls its own dot
                // helper, so curves are told apart by colour for SF and by marker for frequency.
                switch (sf)
                {
                    case 0:
                        pen = new Pen(Color.YellowGreen);
                        break;
                    case 1:
                        pen = new Pen(Color.Violet);
                        break;
                    case 2:
                        pen = new Pen(Color.DarkGreen);
                        break;
                    case 3:
                        pen = new Pen(Color.SkyBlue);
                        break;
                    case 4:
                        pen = new Pen(Color.DarkRed);
                        break;
                    case 5:
                        pen = new Pen(Color.DarkBlue);
                        break;
                    case 6:
                        pen = new Pen(Color.DimGray);
                        break;
                }
                pen.Width = penWidth;
                for (int step = 0; (float)step < num_pow; step++)
                {
                    float* item = (float*)((byte*)TXPOW_TEST_RESULT + freq * 14000 + sf * 2000 + step * 20);
                    if (item[0] != 1f)
                    {
                        continue;
                    }
                    float measured = item[2];
                    if (measured < 1000f)
                    {
                        // Points are placed by step index, not by their input value, one cell
                        // per step. The +1 offset puts step 0 one cell in, under its x label.
                        float pointX = left + ((float)step + pointOffset) * cellWidth;
                        // yTop maps to the top edge, and each steppow dB lower moves one
                        // cellHeight down. Example: yTop 15, measured 11, steppow 2, cellHeight 20
                        // gives yScale 10 and pointY = top + 40, two cells down.
                        float pointY = top - (measured - yTop) * yScale;
                        if (show_dot)
                        {
                            if (freq == 0)
                            {
                                try
                                {
                                    Module1.draw_circ_dot(g, pen, (int)pointX, (int)pointY, 4);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            if (freq == 1)
                            {
                                try
                                {
                                    Module1.draw_rect_dot(g, pen, (int)pointX, (int)pointY, 4);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            if (freq == 2)
                            {
                                try
                                {
                                    Module1.draw_cros_dot(g, pen, (int)pointX, (int)pointY, 4);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            if (freq == 3)
                            {
                                try
                                {
                                    Module1.draw_tria_dot(g, pen, (int)pointX, (int)pointY, 4);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        if (step > 0 && prevX != 1000f)
                        {
                            try
                            {
                                g.DrawLine(pen, prevX, prevY, pointX, pointY);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        prevX = pointX;
                        prevY = pointY;
                    }
                    else
                    {
                        prevX = 1000f;
                        prevY = 1000f;
                    }
                }
                pen.Dispose();
            }
        }
        // An ivory strip is painted over everything below the plot bottom, covering any points
        // drawn past it, before the axis labels are written there.
        g.FillRectangle(Brushes.Ivory, 1f, bottom, (float)PN.Width, (float)PN.Height - bottom - 1f);
        // The x-axis title is centred on half the plot width minus half its character count,
        // counted in pixels.
        g.DrawString(xAxisLabel, new Font("consolas", 7f, FontStyle.Regular), Brushes.DarkGray, (right - left) / 2f - (float)(xAxisLabel.Length / 2), bottom + 14f);
        g.DrawString(title_str, new Font("consolas", 7f, FontStyle.Regular), Brushes.Black, left + 150f, 3f);
        // Draws xDivisions+1 labels. The first label, at the left edge, is xStart, so column 1,
        // where step 0 is plotted, reads minInput. Example: minInput -30 with step 2 gives labels
        // -32, -30, -28 and so on.
        for (int i = 0; (float)i < xDivisions + 1f; i++)
        {
            int labelOffset = -7;
            using (Font labelFont = new Font("consolas", 7f, FontStyle.Regular))
            {
                g.DrawString((xStart + (float)i * xStep).ToString(), labelFont, Brushes.DarkGray, left + (float)i * cellWidth + (float)labelOffset, bottom + 2f);
            }
        }
        // The y labels count down from yTop by one step per grid line, rounded to whole numbers by
        // "F0".
        for (int i = 0; (float)i < yDivisions + 1f; i++)
        {
            g.DrawString((yTop - (float)i * yStep).ToString("F0"), new Font("consolas", 7f, FontStyle.Regular), Brushes.DarkGray, left - 25f, top - 7f + (float)i * cellHeight);
        }
    }
}
