/*
 * Stores four time settings from a settings reply and sends them back as a framed message with id
 * 0x74. updateValues copies lines[0] to lines[3], getSize joins them with CRLF, and makeFrame adds
 * start byte, length, CRC and end byte.
 */
using System;
using System.Windows.Forms;



namespace QUALABEX {
    class TimeData {
        public bool changed;

        public bool updated = true;

        private string mySettings;

        public string utcTime;
        public string utcOffset;
        public string timeFormat;
        public string loggingBaseTime;

        VerifyVariables check = new VerifyVariables();

       




        public bool updateValues(string settings) {
            
            updated = false;

            mySettings = settings;


            string[] lines = mySettings.Split('\n');

            for(int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // With fewer than four elements, the first missing index throws, leaving earlier
            // fields replaced and updated false.
            utcTime = lines[0];
            utcOffset = lines[1];
            timeFormat = lines[2];
            loggingBaseTime = lines[3];
            updated = true;

            return true;
        }

        public int getSize(ref string returnValue) {
            if(!updated) {
                return 0;
            } else {
                int numStr = utcTime.Length + utcOffset.Length + timeFormat.Length + loggingBaseTime.Length;

                returnValue = utcTime + "\r\n" + utcOffset + "\r\n" + timeFormat + "\r\n" + loggingBaseTime + "\r\n";
                return numStr;

            }
        }

        public int makeFrame(ref byte[] dataToSend) {

            string tmpStr = "sds";

            if(getSize(ref tmpStr) < 1) {
                return 0;
            }

            dataToSend[0] = Utility.FRAME_START;
            dataToSend[1] = (byte)(tmpStr.Length + 5);
            dataToSend[2] = 0x55;

            dataToSend[3] = 0x87;
            dataToSend[4] = 0x74;// 't'

            int i = 0;
            for(; i < tmpStr.Length; i++) {
                dataToSend[5 + i] = ((byte)(tmpStr.ToCharArray()[i]));
            }


            // dataToSend[1]-1 equals payload plus 4, ending the CRC on the last payload byte, only
            // while payload plus 5 fits in a byte.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, dataToSend[1] - 1);
            dataToSend[5 + i + 1] = Utility.FRAME_END;


            // The payload plus five header bytes, the CRC and FRAME_END.
            return tmpStr.Length + 7;
        }


    }

}
