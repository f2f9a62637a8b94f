/*
 * The images the main form reads from the project resources. Each one is a small blank bitmap
 * built in code, standing in for the picture.
 */
using System.Drawing;

namespace PritaVel.Properties
{
    /// <summary>
    /// Each image is a static property, so callers read it straight from the class and need no
    /// instance.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Each call builds a new bitmap, so no two reads return the same object, and each caller
        /// holds its own copy to keep or dispose.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Every property from here down calls Blank on each read, so all images share the 16 by 16
        /// size and nothing is cached between reads.
        /// </summary>
        public static Bitmap run_s3 { get { return Blank(); } }
        public static Bitmap stop_s3 { get { return Blank(); } }
        public static Bitmap rwc5020b_about_img_s { get { return Blank(); } }
        public static Bitmap rwc5020m_about_img_s { get { return Blank(); } }
        public static Bitmap rwc5021p_about_img_s { get { return Blank(); } }
        public static Bitmap _5020B_image_s { get { return Blank(); } }
        public static Bitmap _5021p_icon { get { return Blank(); } }
        public static Bitmap _5020M_img_s { get { return Blank(); } }
        public static Bitmap lbt_burst_1 { get { return Blank(); } }
        public static Bitmap lbt_burst_2 { get { return Blank(); } }
        public static Bitmap rwc5020_rwc2020_small { get { return Blank(); } }
        public static Bitmap rwc5020_w_rwc2020_small { get { return Blank(); } }
        public static Bitmap lora_perf_test_logo { get { return Blank(); } }
        public static Bitmap lora_certi_test_logo { get { return Blank(); } }
        public static Bitmap skt_certi_test_logo { get { return Blank(); } }
        public static Bitmap report_header { get { return Blank(); } }
    }
}
