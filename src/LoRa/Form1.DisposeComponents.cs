/*
 * Disposes the form's components container, if one was created.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void DisposeComponents()
        {
            // The null check means a form without components skips disposal.
            if (components != null)
                components.Dispose();
        }
    }
}
