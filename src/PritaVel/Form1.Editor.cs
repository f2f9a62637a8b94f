using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {

    }
}
