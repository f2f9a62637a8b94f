/*
 * The gateway NRT chart masks: per chart, an upper and a lower limit line of three points each. The
 * manager keeps the current set, loads it from and saves it to nrt_mask.json beside the program (the
 * file ships with the default masks), shows it in the mask editor's grid, and writes it as JSON with
 * its keys coloured.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace nrtMaskHandler
{
    public class LimitPoint
    {
        public double X;
        public double Y;

        public LimitPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class UpperLimitSet
    {
        public LimitPoint UP1, UP2, UP3;
    }

    public class LowerLimitSet
    {
        public LimitPoint LP1, LP2, LP3;
    }

    public class Threshold
    {
        public UpperLimitSet UpperLimit;
        public LowerLimitSet LowerLimit;
    }

    public class ThresholdRoot
    {
        public Dictionary<string, Threshold> ThresholdSettings = new Dictionary<string, Threshold>();
    }

    public class ChartConfigManager
    {
        // The chart names that the drawing code maps to pixels (Form1.ConvertNrtToPixel).
        public string cnameSNR = "SNR_VS_POWER";
        public string cnameFERR = "FREQ_ERR";
        public string cnameERSS = "RSSI_ERR";
        public string cnameSENS = "SENSITIVITY";
        public string cnameMRSS = "MEAN_RSSI";

        public ThresholdRoot CurrentConfig;
        public string ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nrt_mask.json");

        public void Load()
        {
            CurrentConfig = JsonConvert.DeserializeObject<ThresholdRoot>(File.ReadAllText(ConfigPath));
        }

        public void Save()
        {
            File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(CurrentConfig, Formatting.Indented));
        }

        /// <summary>
        /// Loads the saved masks when none is held yet and lists them in the grid, a row per limit
        /// line: chart, UPPER or LOWER, then the three points' X and Y. Returns what it did.
        /// </summary>
        public string BindConfigToGrid(DataGridView dgv)
        {
            string result = "masks in use";
            if (CurrentConfig == null)
            {
                Load();
                result = "masks loaded from " + ConfigPath;
            }
            dgv.Rows.Clear();
            if (dgv.Columns.Count == 0)
            {
                foreach (string col in new[] { "CHART", "LIMIT", "X1", "Y1", "X2", "Y2", "X3", "Y3" })
                    dgv.Columns.Add(col, col);
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].ReadOnly = true;
            }
            foreach (var pair in CurrentConfig.ThresholdSettings)
            {
                UpperLimitSet up = pair.Value.UpperLimit;
                LowerLimitSet lp = pair.Value.LowerLimit;
                dgv.Rows.Add(pair.Key, "UPPER", up.UP1.X, up.UP1.Y, up.UP2.X, up.UP2.Y, up.UP3.X, up.UP3.Y);
                dgv.Rows.Add(pair.Key, "LOWER", lp.LP1.X, lp.LP1.Y, lp.LP2.X, lp.LP2.Y, lp.LP3.X, lp.LP3.Y);
            }
            return result + ": " + CurrentConfig.ThresholdSettings.Count + " charts";
        }

        /// <summary>
        /// Puts back the default masks; with a text box given, it shows them there as JSON.
        /// </summary>
        public void ResetToDefault(RichTextBox rtb)
        {
            CurrentConfig = new ThresholdRoot();
            AddDefault(cnameSNR, -140, -15, -120, 5, -90, 20, -140, -25, -120, -5, -90, 10);
            AddDefault(cnameFERR, -40, 10, 0, 10, 40, 10, -40, 0, 0, 0, 40, 0);
            AddDefault(cnameERSS, -140, 3, -90, 3, -40, 3, -140, -3, -90, -3, -40, -3);
            AddDefault(cnameSENS, -140, 100, -130, 10, -40, 10, -140, 0, -130, 0, -40, 0);
            AddDefault(cnameMRSS, -140, -135, -90, -85, -40, -35, -140, -145, -90, -95, -40, -45);
            if (rtb != null)
            {
                rtb.Text = JsonConvert.SerializeObject(CurrentConfig, Formatting.Indented);
                ColorizeKeys(rtb);
            }
        }

        private void AddDefault(string chart, params double[] v)
        {
            CurrentConfig.ThresholdSettings[chart] = new Threshold
            {
                UpperLimit = new UpperLimitSet { UP1 = new LimitPoint(v[0], v[1]), UP2 = new LimitPoint(v[2], v[3]), UP3 = new LimitPoint(v[4], v[5]) },
                LowerLimit = new LowerLimitSet { LP1 = new LimitPoint(v[6], v[7]), LP2 = new LimitPoint(v[8], v[9]), LP3 = new LimitPoint(v[10], v[11]) },
            };
        }

        /// <summary>
        /// Colours every quoted JSON key (a quoted name followed by a colon) in the text box.
        /// </summary>
        public void ColorizeKeys(RichTextBox rtb)
        {
            foreach (Match m in Regex.Matches(rtb.Text, "\"[^\"]*\"(?=\\s*:)"))
            {
                rtb.Select(m.Index, m.Length);
                rtb.SelectionColor = Color.Blue;
            }
            rtb.Select(0, 0);
        }
    }
}
