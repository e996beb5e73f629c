/*
 * Parses a six-line settings reply into enable and baud choices for heave, tide and compass
 * inputs, and turns them back into a framed message. updateValues passes each line to
 * Parser.parsingStrList for the chosen value and its option list, records one err_msg entry per
 * line and counts the lines in num_values. getSize rebuilds CRLF text from the first num_values
 * fields, and makeFrame wraps it with start byte, length, id, CRC and end byte. No constructor
 * resets the state, so a new object starts with id 33 and updated true. Even so, getSize returns 0
 * until updateValues fills a field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace QUALABEX {
    class SensorsData {

        public List<string> HeaveEn_list = new List<string>();
        public List<string> HeaveBaud_list = new List<string>();
        public List<string> TideEn_list = new List<string>();
        public List<string> TideBaud_list = new List<string>();
        public List<string> CompassEn_list = new List<string>();
        public List<string> CompassBaud_list = new List<string>();

        public string heaveEn = string.Empty;
        public string heaveBaud = string.Empty;
        public string tideEn = string.Empty;
        public string tideBaud = string.Empty;
        public string compassEn = string.Empty;
        public string compassBaud = string.Empty;


        /// <summary>
        /// Goes into byte 4 of the frame; updateValues replaces it with the caller's id.
        /// </summary>
        private byte id = 33;


        private string softwareVersion = string.Empty;
        private string mySettings = string.Empty;

        public bool updated = true;

        /// <summary>
        /// Holds from 0 to 6 leading fields found by the last updateValues; getSize emits exactly
        /// that many lines.
        /// </summary>
        int num_values = 0;

        public void setVersion(string s_ver) {
            this.softwareVersion = s_ver;
        }
        public void resetToDefault() {
            updated = false;

            HeaveEn_list.Clear();
            HeaveBaud_list.Clear();
            TideEn_list.Clear();
            TideBaud_list.Clear();
            CompassEn_list.Clear();
            CompassBaud_list.Clear();

            heaveEn = string.Empty;
            heaveBaud = string.Empty;
            tideEn = string.Empty;
            tideBaud = string.Empty;
            compassEn = string.Empty;
            compassBaud = string.Empty;

            id = 33;
            num_values = 0;
        }

        /// <summary>
        /// Always returns true. err_msg is cleared and gets one entry per parsed line, empty on
        /// success, so err_msg[k] belongs to lines[k].
        /// </summary>
        public bool updateValues(byte idd, string settings, List<string> err_msg) {

            resetToDefault();

            id = idd;

            bool tmpErr = false;

            mySettings = settings;

            err_msg.Clear();

            // Splitting on '\n' and then trimming '\r' accepts both LF and CRLF endings.
            string[] lines = mySettings.Split('\n');

            for(int i=0; i<lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // Split for remaning params
            if(lines.Length-1 > 0) {
                // Parser clears tmpErr on each call, so each field reports its own line.
                Parser.parsingStrList(lines[0], out heaveEn, out HeaveEn_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("heaveEn parsing error: {0}\n", lines[0]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            // Each test needs one more element than the slot index, so the last line is read only
            // if a newline follows it. Example: "A\nB\n" fills slots 0 and 1 and leaves num_values
            // at 2, while "A\nB" fills slot 0 only. num_values ends as the smaller of
            // lines.Length-1 and 6.
            if(lines.Length-1 > 1) {
                Parser.parsingStrList(lines[1], out heaveBaud, out HeaveBaud_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("heaveBaud parsing error: {0}\n", lines[1]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            if(lines.Length-1 > 2) {
                Parser.parsingStrList(lines[2], out tideEn, out TideEn_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("tideEn parsing error: {0}\n", lines[2]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            if(lines.Length-1 > 3) {
                Parser.parsingStrList(lines[3], out tideBaud, out TideBaud_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("tideBaud parsing error: {0}\n", lines[3]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            if(lines.Length-1 > 4) {
                Parser.parsingStrList(lines[4], out compassEn, out CompassEn_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("compassEn parsing error: {0}\n", lines[4]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }

            if(lines.Length-1 > 5) {
                Parser.parsingStrList(lines[5], out compassBaud, out CompassBaud_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("compassBaud parsing error: {0}\n", lines[5]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }


            // Set last, so an exception earlier, such as null settings at Split, leaves updated
            // false after resetToDefault.
            updated = true;

            return true;
        }

        /// <summary>
        /// Returns the summed lengths of the emitted fields without the CRLF pairs, while
        /// returnValue gets each of the first num_values fields as its own CRLF line. Example:
        /// heaveEn "ENABLE" with num_values 1 gives "ENABLE\r\n" and 6.
        /// </summary>
        public int getSize(ref string returnValue) {
            returnValue = "";
            int numStr = 0;
            if(!updated) {
                return 0;
            } else {
                if(num_values > 0) {
                    numStr += heaveEn.Length;
                    returnValue += heaveEn + "\r\n";
                }
                if(num_values > 1) {
                    numStr += heaveBaud.Length;
                    returnValue += heaveBaud + "\r\n";
                }
                if(num_values > 2) {
                    numStr += tideEn.Length;
                    returnValue += tideEn + "\r\n";
                }
                if(num_values > 3) {
                    numStr += tideBaud.Length;
                    returnValue += tideBaud + "\r\n";
                }
                if(num_values > 4) {
                    numStr += compassEn.Length;
                    returnValue += compassEn + "\r\n";
                }
                if(num_values > 5) {
                    numStr += compassBaud.Length;
                    returnValue += compassBaud + "\r\n";
                }
                return numStr;
            }
        }
        public int makeFrame(ref byte[] dataToSend) {
            
            // getSize overwrites the placeholder; the CRLF text length, not the getSize count,
            // then sizes the frame.
            string tmpStr = "sds";
            if(getSize(ref tmpStr) < 1) {
                return 0;
            }

            int i = 0;

            // This id gets a 16-bit little-endian length, the others one length byte and 0x55.
            if(id == 161) {
                // Example: a 300-character payload gives 305 = 0x0131, so byte 1 is 0x31 and byte
                // 2 is 0x01.
                int L_lo = (tmpStr.Length + 5) & 0x00FF;
                int L_hi = ((tmpStr.Length + 5) & 0xFF00) >> 8;
                dataToSend[1] = (byte)(L_lo);
                dataToSend[2] = (byte)(L_hi);
            } else {
                // The cast keeps only the low 8 bits of the length.
                dataToSend[1] = (byte)(tmpStr.Length + 5);
                dataToSend[2] = 0x55;
            }

            dataToSend[0] = Utility.FRAME_START;

            dataToSend[3] = 0x87;
            dataToSend[4] = id;

            for(; i < tmpStr.Length; i++) {
                dataToSend[5 + i] = ((byte)(tmpStr.ToCharArray()[i]));
            }


            // Spans offsets 1 through payload plus 4, from the first length byte to the last
            // payload byte.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, tmpStr.Length + 4);
            dataToSend[5 + i + 1] = Utility.FRAME_END;


            // The caller's buffer must hold the payload plus 7 bytes, which is also the returned
            // length.
            return tmpStr.Length + 7;

        }
    }
}
