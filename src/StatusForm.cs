using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 7.
    public class StatusForm : Form
    {
        public const int file_id = Utility.STATUS_FILE_ID;
        public const byte HOME_SCREEN_REQUEST = Utility.HOME_SCREEN_REPLY;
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
