/*
 * Marks and unmarks tree nodes whose text contains a given item, walking every descendant of the
 * starting node recursively. The marking pass expands nodes containing "TITLE", colors matching
 * non-title nodes green, scrolls them into view and appends " - Testing"; the clearing pass turns
 * matches black and strips that suffix.
 */
using System;
using System.Data.OleDb;
using Microsoft.Vbe.Interop;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

static partial class Module1
{

	internal static void set_eu_certi_testing_str_text_n_color(TreeNode treeNode, string testedItem)
	{
		TreeNode N;

		System.Collections.IEnumerator myEnumerator = null;
		N = null;
		myEnumerator = treeNode.Nodes.GetEnumerator();
		while (myEnumerator.MoveNext())
		{
			N = (TreeNode)myEnumerator.Current;
			if (N.Text.Contains("TITLE"))
			{
				N.Expand();
			}
			if (N.Text.Contains(testedItem) && !N.Text.Contains("TITLE"))
			{
				N.ForeColor = Color.Green;
				N.EnsureVisible();
				// Skipping nodes that already carry the suffix keeps repeated marking calls from
				// appending it twice.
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
				// The match still succeeds after marking, because the suffix is appended after the
				// original text.
				N.Text = N.Text.Replace(" - Testing", "");
			}
			if (N.Nodes.Count > 0)
			{
				//recursively call this function again if child nodes
				clear_eu_certi_testing_str(N, testedItem);
			}
		}
	}

	
	
}
