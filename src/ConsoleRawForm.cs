using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 10.
    public class ConsoleRawForm : Form
    {
        public void init(string ip, int port) { }
        public void stop() { }
        public void CleanUp() { }
    }
}
