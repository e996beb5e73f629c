/*
 * Stores ten rate strings, one per line of a settings reply, in the fixed order gga, vtg, zda,
 * gst, gsv, rmc, gll, gsa, bin95, bin96; it builds no outgoing frame.
 */
using System;
using System.Windows.Forms;



namespace QUALABEX {
    class NMEAData {
        public bool SBCupdateAckRecived = true;
        public bool changed;
        public bool updated = true;

        private string mySettings;


        public string gga_hz_range;
        public string vtg_hz_range;
        public string zda_hz_range;
        public string gst_hz_range;
        public string gsv_hz_range;
        public string rmc_hz_range;
        public string gll_hz_range;
        public string gsa_hz_range;
        public string bin95_hz_range;
        public string bin96_hz_range;

        VerifyVariables check = new VerifyVariables();

       


        public bool updateValues(string settings) {
            
            updated = false;

            mySettings = settings;


            string[] lines = mySettings.Split('\n');

            for(int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // With fewer than ten elements, the first missing index throws
            // IndexOutOfRangeException, leaving earlier fields overwritten and updated false. The
            // values are stored as they come.
            gga_hz_range = lines[0];
            vtg_hz_range = lines[1];
            zda_hz_range = lines[2];
            gst_hz_range = lines[3];
            gsv_hz_range = lines[4];
            rmc_hz_range = lines[5];
            gll_hz_range = lines[6];
            gsa_hz_range = lines[7];
            bin95_hz_range = lines[8];
            bin96_hz_range = lines[9];
            updated = true;

            return true;
        }



    }

}
