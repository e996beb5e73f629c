/*
 * Holds stateless checks for setting strings. Most compare against a fixed set of exact,
 * case-sensitive spellings, so "enable" or " ENABLE" fails. checkFreq, checkIP, checkRange and
 * checkDoubleRange parse numbers instead, and checkStringFromList uses a comma-separated list
 * supplied by the caller. When parsing fails inside these checks, they return false rather than
 * throw.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;



namespace QUALABEX {
    class VerifyVariables {

        /// <summary>
        /// Only the single characters "1" and "0" pass; "01" or "1 " fail.
        /// </summary>
        public bool checkOneZero(string variable) {
            if(variable == "1") {
                return true;
            }
            if(variable == "0") {
                return true;
            }
            return false;
        }

        public bool checkEnableDisable(string variable) {
            if(variable == "ENABLE") {
                return true;
            }
            if(variable == "DISABLE") {
                return true;
            }
            return false;
        }
        public bool checkInternalExternal(string variable) {
            if(variable == "INTERNAL") {
                return true;
            }
            if(variable == "EXTERNAL") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// "OFF" anywhere in the text passes before any other test. Otherwise the text must contain
        /// "Hz", and its last two characters are cut off as the unit. "5Hz" gives "5" and passes,
        /// "5 Hz" leaves "5 ", which still parses, and "Hz5" leaves "H" and fails.
        /// </summary>
        public bool checkFreq(string variable) {
            
            if(variable.Contains("OFF")) {
                return true;
            }
            if(!variable.Contains("Hz")) {
                return false;
            }
            variable = variable.Substring(0, variable.Length-2);
            float val;
            try {
                // The value is read with a decimal point, whatever the PC's culture.
                val = Single.Parse(variable, CultureInfo.InvariantCulture);
            } catch(Exception) {
                return false;
            }
            // 0.2 has no exact binary form, so it is compared with the float literal. "0.2Hz"
            // parses to that same float, whereas a double 0.2 would not equal it.
            if(val == 0.2f) {
                return true;
            }
            // 0.5 is exact in binary, so comparing the float with a double literal still matches.
            if(val == 0.5) {
                return true;
            }
            if(val == 0) {
                return true;
            }
            if(val == 1) {
                return true;
            }
            if(val == 2) {
                return true;
            }
            if(val == 5) {
                return true;
            }
            if(val == 10) {
                return true;
            }
            if(val == 20) {
                return true;
            }
            if(val == 50) {
                return true;
            }
            // The accepted rates are 0, 0.2, 0.5, 1, 2, 5, 10, 20 and 50, so "3Hz" returns false.
            return false;
        }
        /// <summary>
        /// Accepts "DISABLE" or one of six exact rates; "9600 " with a trailing space fails.
        /// </summary>
        public bool checkBaud(string variable) {
            if(variable == "DISABLE") {
                return true;
            }
            if(variable == "4800") {
                return true;
            }
            if(variable == "9600") {
                return true;
            }
            if(variable == "19200") {
                return true;
            }
            if(variable == "38400") {
                return true;
            }
            if(variable == "57600") {
                return true;
            }
            if(variable == "115200") {
                return true;
            }
            return false;
        }
        public bool checkGPSType(string variable) {
            if(variable == "NOV3") {
                return true;
            }
            if(variable == "CRE") {
                return true;
            }
            if(variable == "ECI_RTK") {
                return true;
            }
            if(variable == "ECI_NRTK") {
                return true;
            }
            return false;
        }
        public bool checkDiffSource(string variable) {
            if(variable == "NONE") {
                return true;
            }
            if(variable == "SBAS") {
                return true;
            }
            if(variable == "EXTERNAL") {
                return true;
            }
            if(variable == "OMNISTAR_HP") {
                return true;
            }
            if(variable == "OMNISTAR_VBS") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Exact spellings only, so "DEPTH ONLY" needs upper case and its single inner space.
        /// </summary>
        public bool checkLoggingMode(string variable) {
            if(variable == "NORMAL") {
                return true;
            }
            if(variable == "AVERAGING") {
                return true;
            }
            if(variable == "DEPTH ONLY") {
                return true;
            }
            return false;
        }
        public bool checkTrueFalse(string variable) {
            if(variable == "TRUE") {
                return true;
            }
            if(variable == "FALSE") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each entry must match exactly, including the trailing comma on "GGA,GST,VTG,ZDA,".
        /// </summary>
        public bool checkRTOutputTypes(string variable) {
            if(variable == "NONE") {
                return true;
            }
            if(variable == "NMEA GGA ONLY") {
                return true;
            }
            if(variable == "NMEA GGA,VTG") {
                return true;
            }
            if(variable == "NMEA DBS") {
                return true;
            }
            if(variable == "NMEA DBT") {
                return true;
            }
            if(variable == "ODOM DBT/SBT") {
                return true;
            }
            if(variable == "ATLAS DESO25") {
                return true;
            }
            if(variable == "GGA,VTG+DBS") {
                return true;
            }
            if(variable == "GGA,VTG+DBT") {
                return true;
            }
            if(variable == "GGA,VTG+ODOM") {
                return true;
            }
            if(variable == "GGA,GST,VTG,ZDA+DESO25") {
                return true;
            }
            if(variable == "GGA,GST,VTG,ZDA+CV3") {
                return true;
            }
            if(variable == "GGA,GST,VTG,ZDA+SYTAVEL") {
                return true;
            }
            if(variable == "GGA,GST,VTG,ZDA,") {
                return true;
            }
            if(variable == "GNSS+SYTAVEL") {
                return true;
            }

            return false;
        }
        public bool checkIP(string IP) {
            string[] parts = IP.Split('.');

            if(parts.Length != 4) {
                return false;
            }
            
            for(int i = 0; i < 4; i++) {
                if(!checkRange(parts[i], 0, 255)) {
                    return false;
                }
            }

            return true;
        }
        public bool checkEvenBasis(string variable) {
            if(variable == "MANUAL") {
                return true;
            }
            if(variable == "DISTANCE") {
                return true;
            }
            if(variable == "TIME") {
                return true;
            }
            return false;
        }
        public bool checkRTCMversion(string variable) {
            if(variable == "NONE") {
                return true;
            }
            if(variable == "RTCM2.0") {
                return true;
            }
            if(variable == "RTCM2.1") {
                return true;
            }
            if(variable == "RTCM2.2") {
                return true;
            }
            if(variable == "RTCM2.3") {
                return true;
            }
            if(variable == "RTCM3.0") {
                return true;
            }
            if(variable == "CMR") {
                return true;
            }
            if(variable == "CMR+") {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the list on commas and skips empty parts, so an empty variable never matches,
        /// even when the list holds ",,". Matching is ordinal and case-sensitive: "B" is found in
        /// "A,B,C" but " B" is not.
        /// </summary>
        public bool checkStringFromList(string variable, string list) {
            string[] parts = list.Split(',');
            for(int i = 0; i < parts.Length; i++) {
                if((parts[i].Length > 0) && String.Equals(variable, parts[i])) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Both bounds are inclusive. Int32.Parse uses the current culture, so text outside the
        /// Int32 range throws and returns false even when min and max are wider; "3000000000" fails
        /// a 0 to 4000000000 check. Null, empty or non-numeric text is caught and returns false.
        /// </summary>
        public bool checkRange(string variable, long min, long max) {
            try {
                long num = Int32.Parse(variable);
                if(num < min) {
                    return false;
                }
                if(num > max) {
                    return false;
                }
            } catch(Exception) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Double.Parse reads a decimal point and accepts exponent forms such as "1e3"; NaN fails
        /// both comparisons and is accepted.
        /// </summary>
        public bool checkDoubleRange(string variable, double min, double max) {
            try {
                // Null text throws ArgumentNullException, which is caught along with format errors
                // and returns false.
                double num = Double.Parse(variable, CultureInfo.InvariantCulture);
                if(num < min) {
                    return false;
                }
                if(num > max) {
                    return false;
                }
            } catch(Exception) {
                return false;
            }
            return true;
        }
    }
}
