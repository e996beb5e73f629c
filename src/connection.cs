using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 6.
    public class connection : Form
    {
        public string networkIP;
        public int networkPort;
        public void initializeSettings(string ip, int port) { networkIP = ip; networkPort = port; }
    }
}
