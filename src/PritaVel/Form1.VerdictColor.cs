/*
 * Maps a verdict string to a colour by substring search and hands that colour to mySetRtbFont.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Newtonsoft.Json;
using Task = System.Threading.Tasks.Task;
using System.Media;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        private void set_test_verdict_color(string VerdicStr)
        {
            // Matching is case-sensitive and PASS is tested first, so "PASS/FAIL" goes blue while
            // a lowercase "pass" falls through to black.
            if (VerdicStr.Contains("PASS"))
            {
                mySetRtbFont(Color.Blue);
            }
            else if (VerdicStr.Contains("FAIL"))
            {
                mySetRtbFont(Color.Red);
            }
            else
            {
                mySetRtbFont(Color.Black);
            }
        }
    }
}
