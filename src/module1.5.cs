using System;
using System.Data.OleDb;
using Microsoft.Vbe.Interop;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

static partial class Module1
{
	/// <summary>
	/// Recolours only the fixed index paths below, so the tree must have at least this shape or an
	/// ArgumentOutOfRangeException is thrown. Nodes beyond these paths and TREE_CERTI.Nodes[0]
	/// itself keep their colour.
	/// </summary>
	internal static void set_fuota_cert_item_black(TreeView TREE_CERTI)
	{
		TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[0].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
	}
	/// <summary>
	/// Resets every descendant of the first root node, whatever the tree shape. The root node
	/// itself is not recoloured. An empty TreeView throws on Nodes[0].
	/// </summary>
	internal static void set_eu_cert_item_black(TreeView TREE_CERTI)
	{
		TreeNode N = null;
		N = TREE_CERTI.Nodes[0];
		reset_all_tree_color(N, Color.Black);
	}
	internal static void set_all_cert_item_black(TreeView TREE_CERTI)
	{
		TreeNode N = null;
		N = TREE_CERTI.Nodes[0];
		reset_all_tree_color(N, Color.Black);
	}
	/// <summary>
	/// Colours every descendant of treeNode at any depth, but never treeNode itself.
	/// </summary>
	internal static void reset_all_tree_color(TreeNode treeNode, Color setColor)
	{
		TreeNode N;

		System.Collections.IEnumerator myEnumerator = null;
		N = null;
		myEnumerator = treeNode.Nodes.GetEnumerator();
		while (myEnumerator.MoveNext())
		{
			N = (TreeNode)myEnumerator.Current;
			N.ForeColor = setColor;
			if (N.Nodes.Count > 0)
			{
				reset_all_tree_color(N, setColor); //recursively call this function again if child nodes
			}
		}
	}
	/// <summary>
	/// Returns true when the item should be disabled for this region and join mode. REGION is
	/// matched by substring in the order EU/IN/RU, AS, KR, US, AU, so the first family found wins.
	/// An unmatched region disables nothing. Null arguments throw.
	/// </summary>
	internal static bool get_disable_item_in_all_certi(string REGION, TreeNode node, string OTAA)
	{
		string TextNumber;
		TextNumber = node.Text;
		bool result = false;
		if (REGION.Contains("EU") || REGION.Contains("IN") || REGION.Contains("RU"))
		{
			// Each item number ends in a space so that "3.1 " does not also match "3.1.a " and
			// "5.8.b.ii.1 " does not match "5.8.b.ii.1.1 ". Because && binds tighter than ||, only
			// the terms paired with OTAA depend on the join mode; the nested parentheses do not
			// widen that.
			if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") || TextNumber.Contains("3.2 ") || TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.e.ii.1 ")))))
			{
				result = true;
			}
		}
		else if (REGION.Contains("AS"))
		{
			// Differs from the EU family in three ways. 3.1.b is disabled only in OTAA, 3.2 is not
			// listed, and 5.6.a replaces 5.6.b.
			if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.a ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.e.ii.1 "))))))
			{
				result = true;
			}
		}
		else if (REGION.Contains("KR"))
		{
			// Same as the EU family plus 5.8.d.ii.
			if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") || TextNumber.Contains("3.2 ") || TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.ii.1 ")))))
			{
				result = true;
			}
		}
		else if (REGION.Contains("US"))
		{
			// Here "ABP" gates 2.4 and 2.4.b, and "OTAA" gates 3.2 and 3.2.a. The rest are
			// disabled in either join mode.
			if (TextNumber.Contains("2.1.a ") || (TextNumber.Contains("2.4 ") && OTAA.Contains("ABP") || (TextNumber.Contains("2.4.a ") || (TextNumber.Contains("2.4.b ") && OTAA.Contains("ABP") || (TextNumber.Contains("3.1 ") || TextNumber.Contains("3.1.a ") || TextNumber.Contains("3.1.b ") || (TextNumber.Contains("3.2 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.b ") || TextNumber.Contains("5.3.b ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.i ") || TextNumber.Contains("5.8.b.i.1 ") || TextNumber.Contains("5.8.b.i.2 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.i ") || TextNumber.Contains("5.8.e.i.1 ") || TextNumber.Contains("5.8.e.i.2 ")))))))))
			{
				result = true;
			}
		}
		else if (REGION.Contains("AU"))
		{
			// Unlike US, OTAA gates 3.2.a and 3.2.b, 3.2 is never disabled, and 5.6.b is not
			// listed.
			if (TextNumber.Contains("2.1.a ") || (TextNumber.Contains("2.4 ") && OTAA.Contains("ABP") || (TextNumber.Contains("2.4.a ") || (TextNumber.Contains("2.4.b ") && OTAA.Contains("ABP") || (TextNumber.Contains("3.1 ") || TextNumber.Contains("3.1.a ") || TextNumber.Contains("3.1.b ") || (TextNumber.Contains("3.2.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.b ") && OTAA.Contains("OTAA") || (TextNumber.Contains("5.2.b ") || TextNumber.Contains("5.3.b ") || TextNumber.Contains("5.8.b.i ") || TextNumber.Contains("5.8.b.i.1 ") || TextNumber.Contains("5.8.b.i.2 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.i ") || TextNumber.Contains("5.8.e.i.1 ") || TextNumber.Contains("5.8.e.i.2 ")))))))))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Marks every node whose text contains testedItem as a substring, so a short item string can
	/// mark several nodes. Nodes whose text contains TITLE are expanded but never marked.
	/// </summary>
	internal static void set_eu_certi_testing_str_text_n_color(TreeNode treeNode, string testedItem)
	{
		TreeNode N;

		System.Collections.IEnumerator myEnumerator = null;
		N = null;
		myEnumerator = treeNode.Nodes.GetEnumerator();
		while (myEnumerator.MoveNext())
		{
			N = (TreeNode)myEnumerator.Current;
			// Expanding before recursing opens the section headers on the way down to the tested
			// item.
			if (N.Text.Contains("TITLE"))
			{
				N.Expand();
			}
			// TITLE nodes are excluded so that a header that happens to contain the item number is
			// not relabelled.
			if (N.Text.Contains(testedItem) && !N.Text.Contains("TITLE"))
			{
				N.ForeColor = Color.Green;
				// EnsureVisible expands the node's ancestors and scrolls it into view.
				N.EnsureVisible();
				// The suffix is appended only once, so calling this again for the same item does
				// not stack labels. After the append the text still contains testedItem, so later
				// calls keep matching it.
				if (!N.Text.Contains("- Testing"))
				{
					N.Text += " - Testing";
				}
			}
			if (N.Nodes.Count > 0)
			{
				//recursively call this function again if child nodes
				set_eu_certi_testing_str_text_n_color(N, testedItem);
			}
		}
	}
	/// <summary>
	/// Undoes set_eu_certi_testing_str_text_n_color for every node containing testedItem. There is
	/// no TITLE exclusion here, so a matching header is also set to black.
	/// </summary>
	internal static void clear_eu_certi_testing_str(TreeNode treeNode, string testedItem)
	{
		TreeNode N;

		System.Collections.IEnumerator myEnumerator = null;
		N = null;
		myEnumerator = treeNode.Nodes.GetEnumerator();
		while (myEnumerator.MoveNext())
		{
			N = (TreeNode)myEnumerator.Current;
			if (N.Text.Contains(testedItem))
			{
				N.ForeColor = Color.Black;
				// Replace removes every occurrence of the suffix. The text then matches testedItem
				// again as it did before marking.
				N.Text = N.Text.Replace(" - Testing", "");
			}
			if (N.Nodes.Count > 0)
			{
				//recursively call this function again if child nodes
				clear_eu_certi_testing_str(N, testedItem);
			}
		}
	}

	/// <summary>
	/// Fixed-path reset for a tree with at least 13 sections under the first root. A smaller tree
	/// throws ArgumentOutOfRangeException, and nodes deeper than two levels below the root are not
	/// touched.
	/// </summary>
	internal static void set_us_cert_item_black(TreeView TREE_CERTI)
	{
		TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[6].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[7].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[6].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[7].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[8].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[9].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
	}
	
	/// <summary>
	/// Fixed-path reset for a tree with at least 17 sections under the first root. A smaller tree
	/// throws, and nodes outside these paths keep their colour.
	/// </summary>
	internal static void set_kr_cert_item_black(TreeView TREE_CERTI)
	{
		TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[15].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[4].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[10].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[11].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[13].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[14].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[1].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[2].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[3].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[4].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[5].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[6].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[7].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[8].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[9].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[10].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[11].ForeColor = Color.Black;
		TREE_CERTI.Nodes[0].Nodes[16].Nodes[12].ForeColor = Color.Black;
	}
	
}
