/*
 * The NRT mask editor of the gateway tests: the grid DGRID_NRT_MASK edits the masks that
 * _maskManager holds, each edit is saved to the mask file and shown as JSON in RTB_NRT_MASK, and the
 * charts read a mask's three points through ApplyNrtChartLimit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using nrtMaskHandler;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The three points of a chart's upper mask ("upper") or lower mask (anything else); a chart
        /// without a mask gives three (0,0) points.
        /// </summary>
        private (PointF, PointF, PointF) ApplyNrtChartLimit(string chart_name, string upperlower)
        {
            if (_maskManager.CurrentConfig == null || !_maskManager.CurrentConfig.ThresholdSettings.TryGetValue(chart_name, out Threshold th))
            {
                return (PointF.Empty, PointF.Empty, PointF.Empty);
            }
            LimitPoint[] p = upperlower == "upper"
                ? new[] { th.UpperLimit.UP1, th.UpperLimit.UP2, th.UpperLimit.UP3 }
                : new[] { th.LowerLimit.LP1, th.LowerLimit.LP2, th.LowerLimit.LP3 };
            return (new PointF((float)p[0].X, (float)p[0].Y), new PointF((float)p[1].X, (float)p[1].Y), new PointF((float)p[2].X, (float)p[2].Y));
        }

        private void InitializeMaskEditor()
        {
            if (_maskManager.CurrentConfig == null)
            {
                _maskManager.ResetToDefault(null);
            }
            RTB_NRT_MASK.Text = JsonConvert.SerializeObject(_maskManager.CurrentConfig, Formatting.Indented);
            _maskManager.ColorizeKeys(RTB_NRT_MASK);
        }

        /// <summary>
        /// Writes an edited cell back into its mask point, saves the masks and redraws the JSON view.
        /// A value that is not a number puts the point's value back into the cell.
        /// </summary>
        private void DGRID_NRT_MASK_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (gNrtDgrid_initializing_flag == 1 || e.RowIndex < 0 || e.ColumnIndex < 2)
            {
                return;
            }
            DataGridViewRow row = DGRID_NRT_MASK.Rows[e.RowIndex];
            Threshold th = _maskManager.CurrentConfig.ThresholdSettings[(string)row.Cells[0].Value];
            LimitPoint[] p = (string)row.Cells[1].Value == "UPPER"
                ? new[] { th.UpperLimit.UP1, th.UpperLimit.UP2, th.UpperLimit.UP3 }
                : new[] { th.LowerLimit.LP1, th.LowerLimit.LP2, th.LowerLimit.LP3 };
            LimitPoint pt = p[(e.ColumnIndex - 2) / 2];
            bool isX = (e.ColumnIndex - 2) % 2 == 0;
            if (!double.TryParse(Convert.ToString(row.Cells[e.ColumnIndex].Value), out double val))
            {
                row.Cells[e.ColumnIndex].Value = isX ? pt.X : pt.Y;
                return;
            }
            if (isX) pt.X = val; else pt.Y = val;
            _maskManager.Save();
            RTB_NRT_MASK.Text = JsonConvert.SerializeObject(_maskManager.CurrentConfig, Formatting.Indented);
            _maskManager.ColorizeKeys(RTB_NRT_MASK);
        }

        // The editor pops up from the gateway tab's title bar and its red box closes it.
        private void BT_POP_GWT_JSON_EDITOR_Click(object sender, EventArgs e)
        {
            show_panel(PN_NRT_MASK_EDITOR);
            PN_NRT_MASK_EDITOR.BringToFront();
        }

        private void PN_CLOSE_NRT_SJON_EDITOR_Click(object sender, EventArgs e)
        {
            hide_panel(PN_NRT_MASK_EDITOR);
        }

        // Reset puts the default masks in the grid and the JSON view; Save writes the masks to the
        // mask file; Load reads them back from it into the grid and the JSON view.
        private void BT_RESET_NRT_MASK_VALUES_Click(object sender, EventArgs e)
        {
            _maskManager.ResetToDefault(RTB_NRT_MASK);
            gNrtDgrid_initializing_flag = 1;
            _maskManager.BindConfigToGrid(DGRID_NRT_MASK);
            gNrtDgrid_initializing_flag = 0;
        }

        private void BT_SAVE_NRT_MASK_VALUES_Click(object sender, EventArgs e)
        {
            _maskManager.Save();
        }

        private void BT_LOAD_NRT_LIM_JSON_Click(object sender, EventArgs e)
        {
            _maskManager.Load();
            gNrtDgrid_initializing_flag = 1;
            _maskManager.BindConfigToGrid(DGRID_NRT_MASK);
            gNrtDgrid_initializing_flag = 0;
            InitializeMaskEditor();
        }
    }
}
