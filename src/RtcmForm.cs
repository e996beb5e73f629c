using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 8.
    public class RtcmForm : Form
    {
        public const int file_id = 2;
        public bool changed = true;
        private bool updated = false;
        public bool getUpdateFlag() { return updated; }
        public bool setUpdateFlag(bool u) { updated = u; return true; }
        public bool resetForm() { updated = false; return true; }
        public void setVersion(string software) { }
        public bool updateSettingsFromFile(byte id, string text) { updated = true; return true; }
        public bool updateGUIFromSettings(int id) { return true; }
    }
}
