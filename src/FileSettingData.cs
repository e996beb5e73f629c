/*
 * Holds nine logging-file settings read line by line from a settings reply and sends them back as
 * a framed message with id 0x61. updateValues copies lines[0] to lines[8] into the public strings,
 * getSize joins them with CRLF, and makeFrame adds start byte, length, CRC and end byte. The
 * fields start empty, so makeFrame returns 0 until updateValues has stored text.
 */
using System;
using System.Windows.Forms;



namespace QUALABEX {
    class FileSettingData {

        public bool SBCupdateAckRecived = true;
        public bool changed;
        public bool reflectedOnMenu;
        public bool updated = true;

        private string mySettings;


        public string fileNamePrefix = string.Empty;
        public string loggingMode = string.Empty;
        public string freeDiskSpaceInt = string.Empty;
        public string freeDiskSpaceExt = string.Empty;
        public string diskCmdInt = string.Empty;
        public string diskCmdExt = string.Empty;
        public string evenBasis = string.Empty;
        public string fixTimeInterval = string.Empty;
        public string fixDistanceInterval = string.Empty;




        VerifyVariables check = new VerifyVariables();

        public int freeDiskSpace_low;

        public int freeDiskSpace_high = 1048576;

        public bool updateValues(string settings) {
            
            updated = false;

            mySettings = settings;


            string[] lines = mySettings.Split('\n');

            for(int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // The fields are replaced only when the split yields at least nine elements. With
            // fewer, the old values stay, but updated still becomes true and reflectedOnMenu
            // false.
            if(lines.Length > 8) {
                fileNamePrefix = lines[0];
                loggingMode = lines[1];
                freeDiskSpaceInt = lines[2];
                freeDiskSpaceExt = lines[3];
                diskCmdInt = lines[4];
                diskCmdExt = lines[5];
                evenBasis = lines[6];
                fixTimeInterval = lines[7];
                fixDistanceInterval = lines[8];
            }
            reflectedOnMenu = false;

            updated = true;

            return true;
        }

        public int getSize(ref string returnValue) {
            if(!updated) {
                return 0;
            } else {
                // The count leaves out the nine CRLF pairs; a zero result, when every field is
                // empty, makes makeFrame send nothing.
                int numStr = fileNamePrefix.Length + 
                    loggingMode.Length + 
                    freeDiskSpaceInt.Length + 
                    freeDiskSpaceExt.Length +
                    diskCmdInt.Length +
                    diskCmdExt.Length + 
                    evenBasis.Length + 
                    fixTimeInterval.Length + 
                    fixDistanceInterval.Length;

                returnValue = fileNamePrefix + "\r\n" +
                    loggingMode + "\r\n" + 
                    freeDiskSpaceInt + "\r\n" +
                    freeDiskSpaceExt + "\r\n" + 
                    diskCmdInt + "\r\n" + 
                    diskCmdExt + "\r\n" + 
                    evenBasis + "\r\n" + 
                    fixTimeInterval + "\r\n" + 
                    fixDistanceInterval + "\r\n";
                return numStr;

            }
        }

        public int makeFrame(ref byte[] dataToSend) {

            string tmpStr = "sds";

            if(getSize(ref tmpStr) < 1) {
                return 0;
            }

            dataToSend[0] = Utility.FRAME_START;
            // The cast keeps only the low 8 bits of the payload length plus 5.
            dataToSend[1] = (byte)(tmpStr.Length + 5);
            dataToSend[2] = 0x55;

            dataToSend[3] = 0x87;
            dataToSend[4] = 0x61;

            int i = 0;
            for(; i < tmpStr.Length; i++) {
                dataToSend[5 + i] = ((byte)(tmpStr.ToCharArray()[i]));
            }


            // Reads the length back: dataToSend[1]-1 equals payload plus 4, ending the CRC on the
            // last payload byte, only while payload plus 5 fits in a byte.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, dataToSend[1] - 1);
            dataToSend[5 + i + 1] = Utility.FRAME_END;


            // The five header bytes, the CRC and FRAME_END add 7 to the payload.
            return tmpStr.Length + 7;
        }


    }

}
