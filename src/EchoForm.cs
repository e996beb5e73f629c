using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 9.
    public class EchoForm : Form
    {
        public static int port;
        public EchoForm(char channel) { }
        public void start() { Show(); }
        public void stop() { }
        public void CleanUp() { }
    }
}
