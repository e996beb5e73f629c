using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 10.
    public class ConsolePosForm : Form
    {
        public void init(int port) { }
        public void CleanUp() { }
    }
}
