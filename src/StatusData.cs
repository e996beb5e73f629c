/*
 * Parses a status reply into numeric readings and keeps its readable text for display.
 * updateValues skips the first line and matches each later non-empty line against keywords. On a
 * match it takes a voltage, temperature or charge value from after the colon, and it appends every
 * such line to outMessage. buildString returns that text, or a fixed placeholder when no update
 * has produced any.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using System.Text;



namespace QUALABEX {
    public class StatusData {

        public StatusData() {
            resetToDefault();
        }
        public void resetToDefault() {
            updated = false;
            outMessage = string.Empty;
        }
        public bool updateValues(string settings) {

            updated = false;

            mySettings = settings;

            outMessage = string.Empty;

            StringBuilder oMsg = new StringBuilder();

            string[] lines = mySettings.Split('\n');

            for(int i=0; i<lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }
            // Starting at 1 drops the first line from both parsing and the output text; empty
            // lines are skipped too.
            for(int i=1; i<lines.Length; i++) {
                if(lines[i].Length > 0) {
                    float tmpVal = (float)0;

                    // ToLower makes the match case-insensitive, and the first keyword found wins,
                    // so a line holding both "battery voltage" and "charge" sets only bat_voltage.
                    if(lines[i].ToLower().Contains("system voltage")) {
                        // Only the text between the first and second colon is read, so a value
                        // containing another colon is cut there.
                        string[] vals = lines[i].Split(':');

                        char[] charsToTrim = { 'V', 'v' };
                        if(vals.Length > 1) {
                            // TrimEnd strips any run of the listed unit letters, then Trim removes
                            // spaces, so "12.4 V" becomes "12.4". A space after the unit, as in
                            // "12.4V ", stops TrimEnd, and the parse then fails.
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        // The unit writes its values with a decimal point, whatever the PC's culture.
                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)){
                            // A failed parse leaves the previous reading in place, because tmpVal
                            // is copied only on success.
                            sys_voltage = tmpVal;
                        }
                    }
                    else if(lines[i].ToLower().Contains("input voltage")) {
                        string[] vals = lines[i].Split(':');


                        char[] charsToTrim = { 'V', 'v' };
                        if(vals.Length > 1) {
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)) {
                            inp_voltage = tmpVal;
                        }
                    }
                    else if(lines[i].ToLower().Contains("battery voltage")) {
                        string[] vals = lines[i].Split(':');


                        char[] charsToTrim = { 'V', 'v' };
                        if(vals.Length > 1) {
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)) {
                            bat_voltage = tmpVal;
                        }
                    }
                    else if(lines[i].ToLower().Contains("battery temp")) {
                        string[] vals = lines[i].Split(':');


                        char[] charsToTrim = { 'F', 'C', '°' };
                        if(vals.Length > 1) {
                            // Example: " 25.5 °C" loses 'C' and '°' here and its spaces on the
                            // next line, leaving "25.5".
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)) {
                            bat_temp = tmpVal;
                        }
                    }
                    else if(lines[i].ToLower().Contains("internal temp")) {
                        string[] vals = lines[i].Split(':');


                        char[] charsToTrim = { 'F', 'C', '°' };
                        if(vals.Length > 1) {
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)) {
                            int_temp = tmpVal;
                        }
                    }
                    else if(lines[i].ToLower().Contains("charge")) {
                        string[] vals = lines[i].Split(':');

                        char[] charsToTrim = { '%' };
                        if(vals.Length > 1) {
                            vals[1] = vals[1].TrimEnd(charsToTrim);
                            vals[1] = vals[1].Trim();
                        }

                        if((vals.Length > 1) && float.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tmpVal)) {
                            bat_charge = tmpVal;
                        }
                    }

                    // Each non-empty line is kept, whether or not a keyword matched or its value
                    // parsed.
                    oMsg.Append(lines[i] + "\n");
                }
            }

            outMessage = oMsg.ToString();
            // Drops the newline left after the last kept line.
            outMessage = outMessage.TrimEnd('\n');

            updated = true;

            return true;
        }
        /// <summary>
        /// Returns the collected text, not the parsed numbers. Before the first update, or when
        /// every line after the first was empty, it returns "Status:Not Updated".
        /// </summary>
        public string buildString() {
            if(updated && (outMessage.Length > 0)) {
                return outMessage;
            } else {
                return "Status:Not Updated";
            }
        }

        float bat_temp;
        float int_temp;

        float bat_voltage;
        float sys_voltage;
        float inp_voltage;

        float bat_charge;

        string mySettings;

        public bool updated;

        string outMessage = string.Empty;
    }
}
