/*
 * Builds one HTML string by concatenation, driving the form's test views as it goes. The PER test
 * view is selected first, then the power view if needed, each followed by a one-second pause on
 * the calling thread. The chart image paths all come from the shared gDutReportImgPath folder. The
 * combined data table for all tests is always appended last.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns an HTML fragment for the report; it touches only form controls and shared fields
        /// and writes no file itself.
        /// </summary>
        string insert_perf_per_img_and_data_as_html()
        {
            string nL = Environment.NewLine;
            string ret = "";

            click_perf_test_title(perf.TEST_PERF_PER_RX1);
            Thread.Sleep(1000);

            ret += @"<br><br><h3>PERFORMANCE TEST RESULT</h3>" + nL;
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) //  End node
            {
                // A label colour other than black is read as "this sensitivity test ran". End
                // devices qualify if either RX1 or RX2 ran, while the other device types check RX1
                // only.
                if (LB_PERF_SENS_RX1.ForeColor != System.Drawing.Color.Black || LB_PERF_SENS_RX2.ForeColor != System.Drawing.Color.Black)
                {
                    ret = ret + "<h4>[PER Chart for Receiver Sensitivity]</h4>" + nL;
                    string imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_PER);
                    // The img src is a local file path built by Path.Combine, inserted without
                    // HTML escaping.
                    ret = ret + "<div><img src =\"" + imgPath + "\" id=\"img_perf_per\" class=\"center\"></div>";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_PERF_SENS_RX1.ForeColor != System.Drawing.Color.Black)
                {
                    ret = ret + "<h4>[PER Chart for Receiver Sensitivity]</h4>" + nL;
                    string imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_PER);
                    ret = ret + "<div><img src =\"" + imgPath + "\" id=\"img_perf_per\" class=\"center\"></div>";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
            {
                if (LB_PERF_SENS_RX1.ForeColor != System.Drawing.Color.Black)
                {
                    ret = ret + "<h4>[PER Chart for Receiver Sensitivity]</h4>" + nL;
                    string imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_PER);
                    ret = ret + "<div><img src =\"" + imgPath + "\" id=\"img_perf_per\" class=\"center\"></div>";
                }
            }

            // Only Class A adds power charts. The heading is written just for END DEVICE or
            // GATEWAY, but both power images are added for any type.
            if (LB_CFG_CLASS.Text.Contains("Class A"))
            {
                myDebug_msg("get_perf_per_html_from_rtf() adding pow chart");
                click_perf_test_title(perf.TEST_PERF_POWER);
                Thread.Sleep(1000);
                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                {
                    ret = ret + "<h4>[Power Chart w.r.t Channels]</h4>" + nL;
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    ret = ret + "<h4>[Power Chart w.r.t Channels]</h4>" + nL;
                }
                string imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_POW);
                ret = ret + "<div style=\"display: block;\" class=\"center\">";
                ret = ret + "<span><img src =\"" + imgPath + "\" id=\"img_perf_chpow\" class=\"left_img\">";
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_POW2);
                ret = ret + "<img src =\"" + imgPath + "\" id=\"img_perf_idxpow\" class=\"left_img\"></span>";
                ret = ret + "</div><br><br>";

            }
            // The table comes after the charts, so it always closes the fragment.
            ret = ret + insert_perf_per_data_as_html(perf.TEST_PERF_ALL);      // create datasheet to be inserted to report html                       
            return ret;
        }
    }
}
