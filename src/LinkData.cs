/*
 * Reads two lines of a settings reply into equipmentType and availableSettings; it builds no
 * outgoing frame.
 */
using System;
using System.Windows.Forms;



namespace QUALABEX {
    class LinkData {
        public bool SBCupdateAckRecived = true;
        public bool changed;
        public bool updated = true;

        private string mySettings;

        public string equipmentType;
        public string availableSettings;

        VerifyVariables check = new VerifyVariables();


        public bool updateValues(string settings) {
            
            updated = false;

            mySettings = settings;


            string[] lines = mySettings.Split('\n');

            for(int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // Text without a '\n' yields one element, so lines[1] throws; equipmentType already
            // holds the first line and updated stays false.
            equipmentType = lines[0];
            availableSettings = lines[1];
            updated = true;

            return true;
        }
    }

}
