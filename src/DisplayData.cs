/*
 * Turns a newline-separated settings reply into display options, and turns those options back into
 * a framed byte message. updateValues splits the text and passes slots 0, 3, 5 and 6 to
 * Parser.parsingStrList, which yields the chosen value and its option list. It also counts the
 * leading slots it found in num_values. getSize rebuilds CRLF text in the same slot order, and
 * makeFrame wraps it with start byte, length, id, CRC and end byte. The constructor resets the
 * state, so nothing is sent until updateValues has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace QUALABEX {
    class DisplayData {

        public List<string> posFormat_list = new List<string>();
        public List<string> tempUnit_list = new List<string>();
        public List<string> distUnit_list = new List<string>();
        public List<string> speedUnit_list = new List<string>();

        public string posFormat = string.Empty;
        public string screenSaverEn = string.Empty;
        public string screenOffAfter = string.Empty;
        public string speedUnit = string.Empty;
        public string backlightLevel = string.Empty;
        public string distUnit = string.Empty;
        public string tempUnit = string.Empty;


        /// <summary>
        /// Goes into byte 4 of the frame; updateValues replaces it with the caller's id, and
        /// resetToDefault restores 99.
        /// </summary>
        private byte id = 99;


        private string softwareVersion = string.Empty;
        private string mySettings = string.Empty;

        public bool updated = true;

        int num_values = 0;

        public DisplayData() {
            resetToDefault();
        }

        public void setVersion(string s_ver) {
            this.softwareVersion = s_ver;
        }
        /// <summary>
        /// Marks the data stale, so getSize returns 0 until updateValues runs again.
        /// </summary>
        public void resetToDefault() {
            updated = false;

            posFormat_list.Clear();
            tempUnit_list.Clear();
            distUnit_list.Clear();
            speedUnit_list.Clear();

            posFormat = string.Empty;
            tempUnit = string.Empty;
            distUnit = string.Empty;
            speedUnit = string.Empty;

            id = 99;
            num_values = 0;
        }

        /// <summary>
        /// Always returns true and reports parse problems in err_msg instead, one entry per parsed
        /// slot, left empty on success. Only slots 0, 3, 5 and 6 are parsed, so err_msg[0..3]
        /// belong to posFormat, speedUnit, distUnit and tempUnit. Slots 1, 2 and 4 are only
        /// counted.
        /// </summary>
        public bool updateValues(byte idd, string settings, List<string> err_msg) {

            resetToDefault();

            id = idd;

            bool tmpErr = false;

            mySettings = settings;

            err_msg.Clear();

            string[] lines = mySettings.Split('\n');

            for(int i=0; i<lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // Split for remaning params
            if(lines.Length-1 > 0) {
                // Each test needs an element after slot k, so a last line is read only if a
                // newline follows it: "a\nb\n" splits into three elements and fills slots 0 and 1,
                // while "a\nb" fills slot 0 only.
                Parser.parsingStrList(lines[0], out posFormat, out posFormat_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("posFormat parsing error: {0}\n", lines[0]));
                } else {
                    err_msg.Add("");
                }
                // Because the thresholds rise one step at a time, num_values ends as the smaller
                // of lines.Length-1 and 7, with no gaps.
                num_values++;
            }
            if(lines.Length-1 > 1) {
                num_values++;
            }
            if(lines.Length-1 > 2) {
                num_values++;
            }
            if(lines.Length-1 > 3) {
                Parser.parsingStrList(lines[3], out speedUnit, out speedUnit_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("speedUnit parsing error: {0}\n", lines[3]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            if(lines.Length-1 > 4) {
                num_values++;
            }

            if(lines.Length-1 > 5) {
                Parser.parsingStrList(lines[5], out distUnit, out distUnit_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("distUnit parsing error: {0}\n", lines[5]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }
            if(lines.Length-1 > 6) {
                Parser.parsingStrList(lines[6], out tempUnit, out tempUnit_list, null, ref tmpErr);
                if(tmpErr) {
                    err_msg.Add(String.Format("tempUnit parsing error: {0}\n", lines[6]));
                } else {
                    err_msg.Add("");
                }
                num_values++;
            }

            // Set last, so an exception earlier, such as null settings at Split, leaves updated
            // false.
            updated = true;

            return true;
        }

        /// <summary>
        /// Returns the summed lengths of the emitted values without the CRLF pairs, while
        /// returnValue gets the first num_values slots as CRLF lines. Example: posFormat "DD" with
        /// num_values 2 gives "DD\r\n\r\n" and 2.
        /// </summary>
        public int getSize(ref string returnValue) {
            string tmp = string.Empty;
            returnValue = "";

            int numStr = 0;
            if(!updated) {
                return 0;
            } else {
                if(num_values > 0) {
                    numStr += posFormat.Length;
                    returnValue += posFormat + "\r\n";
                }
                if(num_values > 1) {
                    numStr += tmp.Length;
                    returnValue += tmp + "\r\n";
                }
                if(num_values > 2) {
                    numStr += tmp.Length;
                    returnValue += tmp + "\r\n";
                }
                if(num_values > 3) {
                    numStr += speedUnit.Length;
                    returnValue += speedUnit + "\r\n";
                }
                if(num_values > 4) {
                    numStr += tmp.Length;
                    returnValue += tmp + "\r\n";
                }
                if(num_values > 5) {
                    numStr += distUnit.Length;
                    returnValue += distUnit + "\r\n";
                }
                if(num_values > 6) {
                    numStr += tempUnit.Length;
                    returnValue += tempUnit + "\r\n";
                }
                return numStr;
            }
        }
        /// <summary>
        /// The caller's buffer must hold the payload plus 7 bytes. Layout: [0] FRAME_START, [1..2]
        /// length (payload plus 5), [3] 0x87, [4] id, then the payload, the CRC and FRAME_END.
        /// </summary>
        public int makeFrame(ref byte[] dataToSend) {
            
            string tmpStr = "sds";
            if(getSize(ref tmpStr) < 1) {
                return 0;
            }

            int i = 0;

            // This id gets a 16-bit little-endian length, the others one length byte and 0x55.
            if(id == 227) {
                // Example: a 300-character payload gives 305 = 0x0131, so byte 1 is 0x31 and byte
                // 2 is 0x01.
                int L_lo = (tmpStr.Length + 5) & 0x00FF;
                int L_hi = ((tmpStr.Length + 5) & 0xFF00) >> 8;
                dataToSend[1] = (byte)(L_lo);
                dataToSend[2] = (byte)(L_hi);
            } else {
                dataToSend[1] = (byte)(tmpStr.Length + 5);
                dataToSend[2] = 0x55;
            }

            dataToSend[0] = Utility.FRAME_START;

            dataToSend[3] = 0x87;
            dataToSend[4] = id;

            for(; i < tmpStr.Length; i++) {
                dataToSend[5 + i] = ((byte)(tmpStr.ToCharArray()[i]));
            }


            // Covers offsets 1 through payload plus 4: both length bytes, 0x87, the id and the
            // payload, but not FRAME_START.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, tmpStr.Length + 4);
            dataToSend[5 + i + 1] = Utility.FRAME_END;


            // Example: a 4-character payload puts the CRC at offset 9 and FRAME_END at offset 10,
            // making 11 bytes.
            return tmpStr.Length + 7;

        }
    }
}
