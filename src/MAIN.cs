using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 6.
    public class MAIN : Form
    {
        public bool ack = false;
        public bool nack = false;
        public byte cmd = 0;
        public bool isRTOut = false;
        public void labelReportText(string text) { }
        public void setVersion(string software, string es1, string es2) { }
        public void pictureBoxStateOne() { }
        public void pictureBoxStateTwo() { }
        public void pictureboxstateThree() { }
        public void turn_off() { }
        public void viewerModeEnable() { }
        public void viewerModeDisable() { }
    }
}
