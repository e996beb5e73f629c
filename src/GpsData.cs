/*
 * Holds a GPS configuration record that arrives as a newline-separated text block of up to 23
 * positional lines, and can rebuild it into a byte frame for sending. updateValues resets
 * everything to defaults and stores the topic id. It then parses each present line, in a fixed
 * order, into a selected value plus option list, a numeric range with units, or raw text, and
 * records in num_values how many lines it consumed. getSize re-joins exactly that many selected
 * values with CRLF, and makeFrame wraps that text with start byte, length, marker, id, CRC and end
 * byte. updateValues must run first; until then updated is false and makeFrame returns 0 without
 * writing anything.
 */
using System.Collections.Generic;

namespace QUALABEX
{
    public class GpsData
    {
        /// <summary>
        /// Defaults restored by resetToDefault: mask range 0 to 45 in steps of 1, antenna height
        /// 0.00 to 100.00 in steps of 0.01; parsing the matching range line replaces them.
        /// </summary>
        const int gpsMaskRange_low_def = 0;
        const int gpsMaskRange_high_def = 45;
        const int gpsMaskRange_inc_def = 1;

        const double gpsAntHeightRange_low_def = 0.00;
        const double gpsAntHeightRange_high_def = 100.00;
        const double gpsAntHeightRange_inc_def = 0.01;

        /// <summary>
        /// Default unit strings; the range parsers in updateValues overwrite them through their
        /// units out argument.
        /// </summary>
        const string gpsMaskRange_units_def = "°";
        const string gpsAntHeight_units_def = "m";

        /* Mask */
        public int gpsMaskRange_low;
        public int gpsMaskRange_high = gpsMaskRange_high_def;
        public int gpsMaskRange_inc = gpsMaskRange_inc_def;

        /* Ant Height */
        public double gpsAntHeightRange_low;
        public double gpsAntHeightRange_high = gpsAntHeightRange_high_def;
        public double gpsAntHeightRange_inc = gpsAntHeightRange_inc_def;

        /* Enables / SelectedValues */
        public string gpsEn = string.Empty;
        /// <summary>
        /// These selected-value strings, with gpsEn above, are what getSize writes back, one per
        /// settings line, in the order updateValues reads them. ipAddress, gpsSN, gnss_frmware and
        /// rawTCPPort are copied verbatim from their line rather than parsed.
        /// </summary>
        public string gpsSource = string.Empty;
        public string gpsType = string.Empty;
        public string GGA = string.Empty;
        public string VTG = string.Empty;
        public string ZDA = string.Empty;
        public string GST = string.Empty;
        public string GSV = string.Empty;
        public string RMC = string.Empty;
        public string GLL = string.Empty;
        public string GSA = string.Empty;
        public string RAW = string.Empty;
        public string BIN95 = string.Empty;
        public string BIN96 = string.Empty;
        public string gpsIntBaud = string.Empty;
        public string gpsExtBaud = string.Empty;
        /// <summary>
        /// Hold the whole range line text as returned by the range parsers, while the numeric
        /// bounds, step and units live in the separate fields above.
        /// </summary>
        public string gpsAntHeightRange = string.Empty;
        public string gpsMaskRange = string.Empty;
        public string ipAddress = string.Empty;
        public string gpsSN = string.Empty;
        public string novatelGlide = string.Empty;
        public string gnss_frmware = string.Empty;

        /* Units */
        public string gpsMaskRange_units = gpsMaskRange_units_def;
        public string gpsAntHeight_units = gpsAntHeight_units_def;

        /* Str lists */
        public List<string> gpsSource_list = new List<string>();
        /// <summary>
        /// Option lists filled alongside each selected value; the out arguments in updateValues
        /// replace these references with the lists the parser returns, while resetToDefault clears
        /// whichever list objects are current.
        /// </summary>
        public List<string> GGA_list = new List<string>();
        public List<string> VTG_list = new List<string>();
        public List<string> ZDA_list = new List<string>();
        public List<string> GST_list = new List<string>();
        public List<string> GSV_list = new List<string>();
        public List<string> RMC_list = new List<string>();
        public List<string> GLL_list = new List<string>();
        public List<string> GSA_list = new List<string>();
        public List<string> RAW_list = new List<string>();
        public List<string> BIN95_list = new List<string>();
        public List<string> BIN96_list = new List<string>();
        public List<string> gpsEn_list = new List<string>();
        public List<string> gpsType_list = new List<string>();
        public List<string> gpsIntBaud_list = new List<string>();
        public List<string> gpsExtBaud_list = new List<string>();
        public List<string> novatelGlide_list = new List<string>();

        /// <summary>
        /// Topic byte written at frame byte 4; it also picks the length encoding in makeFrame.
        /// Reset to Topic.CFG and replaced by the id passed to updateValues.
        /// </summary>
        private byte id = Topic.CFG;
        /// <summary>
        /// Set only by setVersion; resetToDefault leaves it alone.
        /// </summary>
        private string softwareVersion = string.Empty;

        /// <summary>
        /// Last raw settings text passed to updateValues; resetToDefault does not clear it.
        /// </summary>
        private string mySettings = string.Empty;
        public string rawTCPPort = string.Empty;

        /// <summary>
        /// Number of settings lines read by the last updateValues, 0 to 23; getSize emits exactly
        /// this many fields.
        /// </summary>
        private int num_values = 0;
        /// <summary>
        /// False until updateValues completes; while false getSize returns 0 and makeFrame writes
        /// nothing.
        /// </summary>
        public bool updated = false;

        /// <summary>
        /// Starts in the default state, so the record yields no frame until updateValues runs.
        /// </summary>
        public GpsData()
        {
            resetToDefault();
        }

        /// <summary>
        /// Restores every parsed field to its default, clears the option lists in place, sets id
        /// back to Topic.CFG and num_values to 0. softwareVersion and mySettings survive the reset.
        /// </summary>
        public void resetToDefault()
        {
            updated = false;

            gpsSource_list.Clear();
            GGA_list.Clear();
            VTG_list.Clear();
            ZDA_list.Clear();
            GST_list.Clear();
            GSV_list.Clear();
            RMC_list.Clear();
            GLL_list.Clear();
            GSA_list.Clear();
            RAW_list.Clear();
            BIN95_list.Clear();
            BIN96_list.Clear();
            gpsEn_list.Clear();
            gpsType_list.Clear();
            gpsIntBaud_list.Clear();
            gpsExtBaud_list.Clear();
            novatelGlide_list.Clear();

            /* Mask */
            gpsMaskRange_low = gpsMaskRange_low_def;
            gpsMaskRange_high = gpsMaskRange_high_def;
            gpsMaskRange_inc = gpsMaskRange_inc_def;

            /* Ant Height */
            gpsAntHeightRange_low = gpsAntHeightRange_low_def;
            gpsAntHeightRange_high = gpsAntHeightRange_high_def;
            gpsAntHeightRange_inc = gpsAntHeightRange_inc_def;

            /* Enables / SelectedValues */
            gpsEn = string.Empty;
            gpsSource = string.Empty;
            gpsType = string.Empty;
            GGA = string.Empty;
            VTG = string.Empty;
            ZDA = string.Empty;
            GST = string.Empty;
            GSV = string.Empty;
            RMC = string.Empty;
            GLL = string.Empty;
            GSA = string.Empty;
            RAW = string.Empty;
            BIN95 = string.Empty;
            BIN96 = string.Empty;
            gpsIntBaud = string.Empty;
            gpsExtBaud = string.Empty;
            gpsAntHeightRange = string.Empty;
            gpsMaskRange = string.Empty;
            ipAddress = string.Empty;
            gpsSN = string.Empty;
            novatelGlide = string.Empty;
            gnss_frmware = string.Empty;

            /* Units */
            gpsMaskRange_units = gpsMaskRange_units_def;
            gpsAntHeight_units = gpsAntHeight_units_def;
            rawTCPPort = string.Empty;

            id = Topic.CFG;
            num_values = 0;
        }

        /// <summary>
        /// Stores the version string only; nothing else here reads it.
        /// </summary>
        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
        }

        /// <summary>
        /// Replaces the whole record from a settings text, reading line i into its fixed field.
        /// Always returns true; parse problems are reported only through err_msg.
        /// </summary>
        public bool updateValues(byte idd, string settings, List<string> err_msg)
        {
            resetToDefault();
            id = idd;

            bool error = false;
            mySettings = settings;

            // The caller's list is reused. Each parsed field appends one entry, empty on success
            // and a message otherwise. BIN95 and BIN96 append none, so from gpsIntBaud onward the
            // entry index is the line index minus two.
            err_msg.Clear();
            // Splitting on '\n' and trimming a trailing '\r' accepts both LF and CRLF line
            // endings.
            string[] mySettings_list = mySettings.Split('\n');
            for (int i = 0; i < mySettings_list.Length; i++)
            {
                mySettings_list[i] = mySettings_list[i].TrimEnd('\r');
            }

            // Line i is read only if another split element follows it, so a line counts only when
            // terminated by '\n'. Example: "A\nB" splits into 2 elements, only A is read and
            // num_values is 1; "A\nB\n" gives 3 elements and num_values 2. An empty string gives
            // one element and nothing is read.
            if ((mySettings_list.Length - 1) > 0)
            {
                Parser.parsingStrList(mySettings_list[0], out gpsEn, out gpsEn_list, null, ref error);
                if (error) err_msg.Add(string.Format("gpsEn parsing error: {0}\n", mySettings_list[0]));
                else err_msg.Add(string.Empty);
                // Each block sets num_values to its own line count; since the blocks run in order,
                // the last one taken leaves the total number of lines read.
                num_values = 1;
            }
            if ((mySettings_list.Length - 1) > 1)
            {
                Parser.parsingStrList(mySettings_list[1], out gpsSource, out gpsSource_list, null, ref error);
                if (error) err_msg.Add(string.Format("gpsSource parsing error: {0}\n", mySettings_list[1]));
                else err_msg.Add(string.Empty);
                num_values = 2;
            }
            if ((mySettings_list.Length - 1) > 2)
            {
                Parser.parsingStrList(mySettings_list[2], out gpsType, out gpsType_list, null, ref error);
                if (error) err_msg.Add(string.Format("gpsType parsing error: {0}\n", mySettings_list[2]));
                else err_msg.Add(string.Empty);
                num_values = 3;
            }
            if ((mySettings_list.Length - 1) > 3)
            {
                Parser.parsingStrList(mySettings_list[3], out GGA, out GGA_list, null, ref error);
                if (error) err_msg.Add(string.Format("GGA parsing error: {0}\n", mySettings_list[3]));
                else err_msg.Add(string.Empty);
                num_values = 4;
            }
            if ((mySettings_list.Length - 1) > 4)
            {
                Parser.parsingStrList(mySettings_list[4], out VTG, out VTG_list, null, ref error);
                if (error) err_msg.Add(string.Format("VTG parsing error: {0}\n", mySettings_list[4]));
                else err_msg.Add(string.Empty);
                num_values = 5;
            }
            if ((mySettings_list.Length - 1) > 5)
            {
                Parser.parsingStrList(mySettings_list[5], out ZDA, out ZDA_list, null, ref error);
                if (error) err_msg.Add(string.Format("ZDA parsing error: {0}\n", mySettings_list[5]));
                else err_msg.Add(string.Empty);
                num_values = 6;
            }
            if ((mySettings_list.Length - 1) > 6)
            {
                error = false;
                Parser.parsingStrList(mySettings_list[6], out GST, out GST_list, null, ref error);
                if (error) err_msg.Add(string.Format("GST parsing error: {0}\n", mySettings_list[6]));
                else err_msg.Add(string.Empty);
                num_values = 7;
            }
            if ((mySettings_list.Length - 1) > 7)
            {
                Parser.parsingStrList(mySettings_list[7], out GSV, out GSV_list, null, ref error);
                if (error) err_msg.Add(string.Format("GSV parsing error: {0}\n", mySettings_list[7]));
                else err_msg.Add(string.Empty);
                num_values = 8;
            }
            if ((mySettings_list.Length - 1) > 8)
            {
                Parser.parsingStrList(mySettings_list[8], out RMC, out RMC_list, null, ref error);
                if (error) err_msg.Add(string.Format("RMC parsing error: {0}\n", mySettings_list[8]));
                else err_msg.Add(string.Empty);
                num_values = 9;
            }
            if ((mySettings_list.Length - 1) > 9)
            {
                Parser.parsingStrList(mySettings_list[9], out GLL, out GLL_list, null, ref error);
                if (error) err_msg.Add(string.Format("GLL parsing error: {0}\n", mySettings_list[9]));
                else err_msg.Add(string.Empty);
                num_values = 10;
            }
            if ((mySettings_list.Length - 1) > 10)
            {
                Parser.parsingStrList(mySettings_list[10], out GSA, out GSA_list, null, ref error);
                if (error) err_msg.Add(string.Format("GSA parsing error: {0}\n", mySettings_list[10]));
                else err_msg.Add(string.Empty);
                num_values = 11;
            }
            if ((mySettings_list.Length - 1) > 11)
            {
                Parser.parsingStrList(mySettings_list[11], out RAW, out RAW_list, null, ref error);
                if (error) err_msg.Add(string.Format("RAW parsing error: {0}\n", mySettings_list[11]));
                else err_msg.Add(string.Empty);
                num_values = 12;
            }
            if ((mySettings_list.Length - 1) > 12)
            {
                // BIN95 and BIN96 are parsed like the other lists but add no err_msg entry even
                // when error is set.
                Parser.parsingStrList(mySettings_list[12], out BIN95, out BIN95_list, null, ref error);
                num_values = 13;
            }
            if ((mySettings_list.Length - 1) > 13)
            {
                Parser.parsingStrList(mySettings_list[13], out BIN96, out BIN96_list, null, ref error);
                num_values = 14;
            }
            if ((mySettings_list.Length - 1) > 14)
            {
                Parser.parsingStrList(mySettings_list[14], out gpsIntBaud, out gpsIntBaud_list, null, ref error);
                if (error) err_msg.Add(string.Format("gpsIntBaud parsing error: {0}\n", mySettings_list[14]));
                else err_msg.Add(string.Empty);
                num_values = 15;
            }
            if ((mySettings_list.Length - 1) > 15)
            {
                Parser.parsingStrList(mySettings_list[15], out gpsExtBaud, out gpsExtBaud_list, null, ref error);
                if (error) err_msg.Add(string.Format("gpsExtBaud parsing error: {0}\n", mySettings_list[15]));
                else err_msg.Add(string.Empty);
                num_values = 16;
            }
            if ((mySettings_list.Length - 1) > 16)
            {
                // Integer range line: yields the range text, low and high bounds, step and units,
                // with 1 passed in as the default step.
                Parser.parsingIntRange(mySettings_list[16], out gpsMaskRange,
                    out gpsMaskRange_low, out gpsMaskRange_high, out gpsMaskRange_inc,
                    out gpsMaskRange_units, 1, ref error);
                if (error) err_msg.Add(string.Format("gpsMaskRange parsing error: {0}\n", mySettings_list[16]));
                else err_msg.Add(string.Empty);
                num_values = 17;
            }
            if ((mySettings_list.Length - 1) > 17)
            {
                // Double range line, passing the 0.01 default step; results replace the antenna
                // height bounds and units.
                Parser.parsingDoubleRange(mySettings_list[17], out gpsAntHeightRange,
                    out gpsAntHeightRange_low, out gpsAntHeightRange_high,
                    out gpsAntHeightRange_inc, out gpsAntHeight_units, gpsAntHeightRange_inc_def, ref error);
                if (error) err_msg.Add(string.Format("gpsAntHeightRange parsing error: {0}\n", mySettings_list[17]));
                else err_msg.Add(string.Empty);
                num_values = 18;
            }
            if ((mySettings_list.Length - 1) > 18)
            {
                // IP address and serial number are kept as raw line text with no parsing or
                // err_msg entry.
                ipAddress = mySettings_list[18];
                num_values = 19;
            }
            if ((mySettings_list.Length - 1) > 19)
            {
                gpsSN = mySettings_list[19];
                num_values = 20;
            }
            if ((mySettings_list.Length - 1) > 20)
            {
                Parser.parsingStrList(mySettings_list[20], out novatelGlide, out novatelGlide_list, null, ref error);
                if (error) err_msg.Add(string.Format("novatelGlide parsing error: {0}\n", mySettings_list[20]));
                else err_msg.Add(string.Empty);
                num_values = 21;
            }
            if ((mySettings_list.Length - 1) > 21)
            {
                // Firmware text is copied verbatim, like the IP and serial lines.
                gnss_frmware = mySettings_list[21];
                num_values = 22;
            }
            if ((mySettings_list.Length - 1) > 22)
            {
                // Last recognised line; any lines after index 22 are ignored.
                rawTCPPort = mySettings_list[22];
                num_values = 23;
            }

            // Marks the record as ready for getSize and makeFrame.
            updated = true;
            return true;
        }

        /// <summary>
        /// Rebuilds the settings text into returnValue, each field followed by "\r\n", and returns
        /// the summed field lengths, which exclude the separators.
        /// </summary>
        public int getSize(ref string returnValue)
        {
            int total_size = 0;

            returnValue = string.Empty;

            // returnValue is already emptied, so a caller sees an empty string and 0 before
            // updateValues has run.
            if (!updated) return 0;

            // Fields are emitted in the same order and count as updateValues read them, so the
            // rebuilt text matches the lines consumed.
            if (num_values > 0)
            {
                total_size += gpsEn.Length;
                returnValue += gpsEn + "\r\n";
            }
            if (num_values > 1)
            {
                total_size += gpsSource.Length;
                returnValue += gpsSource + "\r\n";
            }
            if (num_values > 2)
            {
                total_size += gpsType.Length;
                returnValue += gpsType + "\r\n";
            }
            if (num_values > 3)
            {
                total_size += GGA.Length;
                returnValue += GGA + "\r\n";
            }
            if (num_values > 4)
            {
                total_size += VTG.Length;
                returnValue += VTG + "\r\n";
            }
            if (num_values > 5)
            {
                total_size += ZDA.Length;
                returnValue += ZDA + "\r\n";
            }
            if (num_values > 6)
            {
                total_size += GST.Length;
                returnValue += GST + "\r\n";
            }
            if (num_values > 7)
            {
                total_size += GSV.Length;
                returnValue += GSV + "\r\n";
            }
            if (num_values > 8)
            {
                total_size += RMC.Length;
                returnValue += RMC + "\r\n";
            }
            if (num_values > 9)
            {
                total_size += GLL.Length;
                returnValue += GLL + "\r\n";
            }
            if (num_values > 10)
            {
                total_size += GSA.Length;
                returnValue += GSA + "\r\n";
            }
            if (num_values > 11)
            {
                total_size += RAW.Length;
                returnValue += RAW + "\r\n";
            }
            if (num_values > 12)
            {
                total_size += BIN95.Length;
                returnValue += BIN95 + "\r\n";
            }
            if (num_values > 13)
            {
                total_size += BIN96.Length;
                returnValue += BIN96 + "\r\n";
            }
            if (num_values > 14)
            {
                total_size += gpsIntBaud.Length;
                returnValue += gpsIntBaud + "\r\n";
            }
            if (num_values > 15)
            {
                total_size += gpsExtBaud.Length;
                returnValue += gpsExtBaud + "\r\n";
            }
            if (num_values > 16)
            {
                total_size += gpsMaskRange.Length;
                returnValue += gpsMaskRange + "\r\n";
            }
            if (num_values > 17)
            {
                total_size += gpsAntHeightRange.Length;
                returnValue += gpsAntHeightRange + "\r\n";
            }
            if (num_values > 18)
            {
                total_size += ipAddress.Length;
                returnValue += ipAddress + "\r\n";
            }
            if (num_values > 19)
            {
                total_size += gpsSN.Length;
                returnValue += gpsSN + "\r\n";
            }
            if (num_values > 20)
            {
                total_size += novatelGlide.Length;
                returnValue += novatelGlide + "\r\n";
            }
            if (num_values > 21)
            {
                total_size += gnss_frmware.Length;
                returnValue += gnss_frmware + "\r\n";
            }
            if (num_values > 22)
            {
                total_size += rawTCPPort.Length;
                returnValue += rawTCPPort + "\r\n";
            }

            // Example: num_values 2, gpsEn "ON", gpsSource "" gives returnValue "ON\r\n\r\n" of
            // length 6 but a result of 2. If every emitted field is empty the result is 0.
            return total_size;
        }

        /// <summary>
        /// Writes a complete frame into the caller's buffer, which must hold at least the text
        /// length plus 7 bytes, and returns the byte count written, or 0 when there is nothing to
        /// send.
        /// </summary>
        public int makeFrame(ref byte[] dataToSend)
        {
            // The initial text is discarded, since getSize clears returnValue before filling it.
            string frame = "sds";

            // Returns 0 when not updated or when all emitted fields are empty, even though the
            // CRLF separators would still make text.
            if (getSize(ref frame) < 1) return 0;

            if (id == Topic.CFGU)
            {
                // CFGU frames use a 16-bit length, text length plus 5, low byte first. Example:
                // 300 characters give 305 = 0x131, so byte 1 is 0x31 and byte 2 is 0x01.
                int s = (frame.Length + 5) & 0xFF;
                int ms = ((frame.Length + 5) & 0xFF00) >> 8;
                dataToSend[1] = (byte)s;
                dataToSend[2] = (byte)ms;
            }
            else
            {
                // Other topics store the length in one byte, which wraps above 255, and put the
                // fixed value 0x55 in byte 2.
                dataToSend[1] = (byte)(frame.Length + 5);
                dataToSend[2] = 0x55;
            }

            // Layout: start byte, two length bytes, 0x87 at byte 3, id at byte 4, text from byte
            // 5, then CRC and end byte.
            dataToSend[0] = Utility.FRAME_START;
            dataToSend[3] = 0x87;
            dataToSend[4] = id;
            int local_counter;
            // Each character is cast to a byte, keeping only its low 8 bits, so any character
            // above 0xFF does not survive intact.
            for (local_counter = 0; local_counter < frame.Length; local_counter++) dataToSend[5 + local_counter] = (byte)(frame.ToCharArray()[local_counter]);
            // The CRC covers (length - 1) bytes from dataToSend[1], i.e. from the length byte up to
            // the last text byte, whichever length form was written above.
            dataToSend[5 + local_counter] = Utility.calculateCRC(dataToSend, 1, frame.Length + 4); /* CRC from modBusAddress(1) */
            // End byte follows the CRC, making the frame the text length plus 7 bytes, the value
            // returned.
            dataToSend[5 + local_counter + 1] = Utility.FRAME_END;

            return frame.Length + 7;
        }
    }
}
