/*
 * Main window that sets its caption from Program's shared title string.
 */
using System.Windows.Forms;

namespace FatGreenling
{
    public class FrmMain : Form
    {
        public FrmMain()
        {
            this.Text = Program._sFrmTitle;
        }
    }
}
