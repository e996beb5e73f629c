using System.Windows.Forms;

namespace QUALABEX
{
    // SKELETON: members only, filled by issue 7.
    public class AboutForm : Form
    {
        public const int file_id = Utility.ABOUT_FILE_ID;
        public bool changed = true;
        private bool updated = false;
        public bool getUpdateFlag() { return updated; }
        public bool setUpdateFlag(bool u) { updated = u; return true; }
        public bool resetForm() { updated = false; return true; }
        public void getVersions(out string s, out string e1, out string e2) { s = e1 = e2 = ""; }
        public bool updateSettingsFromFile(byte id, string text) { updated = true; return true; }
        public bool updateGUIFromSettings(int id) { return true; }
    }
}
