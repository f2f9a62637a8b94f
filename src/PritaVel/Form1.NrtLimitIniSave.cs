/*
 * Saves threshold limit curves to an INI file: each entry of the threshold settings gets its own
 * section holding its three upper-limit points and three lower-limit points, with each X and Y
 * coordinate stored as text under its own key.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using System.Media;

using CefSharp;

using Newtonsoft.Json;
using CefSharp.WinForms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
 
        //저장하는 기능 추가
        public void save_nrt_lim(ini my_ini, nrtMaskHandler.ThresholdRoot config)
        {
            // Each entry is written on its own, so an empty ThresholdSettings collection writes
            // nothing.
            foreach (var pair in config.ThresholdSettings)
            {
                // The entry key makes the section name, for example key "A" gives section
                // "NRT_LIM_A".
                string section = "NRT_LIM_" + pair.Key;
                nrtMaskHandler.UpperLimitSet up = pair.Value.UpperLimit;
                nrtMaskHandler.LowerLimitSet lp = pair.Value.LowerLimit;

                // Key names are built as curve prefix, point number and axis, so UP2.Y is stored
                // under "up2_y".
                my_ini.IniWriteValue(section, "up1_x", up.UP1.X.ToString());
                my_ini.IniWriteValue(section, "up1_y", up.UP1.Y.ToString());
                my_ini.IniWriteValue(section, "up2_x", up.UP2.X.ToString());
                my_ini.IniWriteValue(section, "up2_y", up.UP2.Y.ToString());
                my_ini.IniWriteValue(section, "up3_x", up.UP3.X.ToString());
                my_ini.IniWriteValue(section, "up3_y", up.UP3.Y.ToString());
                // The lower curve uses the same pattern with the "lp" prefix, making twelve keys
                // per section.
                my_ini.IniWriteValue(section, "lp1_x", lp.LP1.X.ToString());
                my_ini.IniWriteValue(section, "lp1_y", lp.LP1.Y.ToString());
                my_ini.IniWriteValue(section, "lp2_x", lp.LP2.X.ToString());
                my_ini.IniWriteValue(section, "lp2_y", lp.LP2.Y.ToString());
                my_ini.IniWriteValue(section, "lp3_x", lp.LP3.X.ToString());
                my_ini.IniWriteValue(section, "lp3_y", lp.LP3.Y.ToString());

             }
        }
    }
}
