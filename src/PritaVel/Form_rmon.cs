/*
 * Shows a mirror window of the instrument screen. Once a second, the timer puts the main form's
 * screen image from sharedData into this window's stretched picture box. The window lives only
 * while the shared CK_SHOW_RMON box is checked: unchecking it closes the window on the next tick,
 * and closing the window unchecks it. Double-clicking the picture steps through four window sizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form_rmon : Form
    {
        SharedData SharedData;

        /// <summary>
        /// All four sizes keep a 5:3 ratio, so the stretched image keeps its shape at every step.
        /// </summary>
        private int SIZE_X_0 = 400;
        private int SIZE_Y_0 = 240;
        private int SIZE_X_1 = 600;
        private int SIZE_Y_1 = 360;
        private int SIZE_X_2 = 800;
        private int SIZE_Y_2 = 480;
        private int SIZE_X_3 = 1200;
        private int SIZE_Y_3 = 720;

        /// <summary>
        /// Form.Size includes the border and title bar, so these offsets are added to the picture
        /// size to give the outer window size.
        /// </summary>
        private int X_OFF = 8;
        private int Y_OFF = 26;

        public Form_rmon(SharedData Shared)
        {
            InitializeComponent();

            SharedData = Shared;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (SharedData.CK_SHOW_RMON.Checked)
            {
                try
                {
                    // This is the same Image object the main view holds, not a copy, so nothing
                    // new is allocated on each tick.
                    PB_SHOW_RMON.Image = SharedData.PB_SCREEN.Image;
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                timer1.Stop();
                Close();
            }
        }

        private void Form_rmon_FormClosing(object sender, FormClosingEventArgs e)
        {
            SharedData.CK_SHOW_RMON.Checked = false;
        }

        private void PB_SHOW_RMON_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The hidden NUM_SCREEN_SIZE serves as a counter from 0 to 3; it starts at 2 and wraps
            // from 3 back to 0. For example, at 3 a double-click gives 0, a 400 x 240 picture in a
            // 408 x 266 window.
            if (NUM_SCREEN_SIZE.Value < 3)
                NUM_SCREEN_SIZE.Value += 1;
            else
                NUM_SCREEN_SIZE.Value = 0;

            if (NUM_SCREEN_SIZE.Value == 0)
            {
                this.PB_SHOW_RMON.Size = new Size(SIZE_X_0, SIZE_Y_0);
                this.Size = new Size(SIZE_X_0+X_OFF, SIZE_Y_0+Y_OFF);
            }
            else if (NUM_SCREEN_SIZE.Value == 1)
            {
                this.PB_SHOW_RMON.Size = new Size(SIZE_X_1, SIZE_Y_1);
                this.Size = new Size(SIZE_X_1+X_OFF, SIZE_Y_1+Y_OFF);
            }
            else if (NUM_SCREEN_SIZE.Value == 2)
            { 
                this.PB_SHOW_RMON.Size = new Size(SIZE_X_2, SIZE_Y_2);
                this.Size = new Size(SIZE_X_2+X_OFF, SIZE_Y_2+Y_OFF);
            }
            else if (NUM_SCREEN_SIZE.Value == 3)
            {
                this.PB_SHOW_RMON.Size = new Size(SIZE_X_3, SIZE_Y_3);
                this.Size = new Size(SIZE_X_3+X_OFF, SIZE_Y_3+Y_OFF);
            }
        }
    }
}
