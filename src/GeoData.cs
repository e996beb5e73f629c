/*
 * Holds sixteen datum and projection settings as raw strings taken line by line from a settings
 * reply, and sends them back as a framed message with id 0x03. updateValues fills the strings,
 * getSize joins them with CRLF, and makeFrame adds start byte, length, CRC and end byte. The
 * _low/_high pairs are public numbers, and none of these methods compares the strings against
 * them.
 */
using System;
using System.Windows.Forms;



namespace QUALABEX {
    class GeoData {
        public bool SBCupdateAckRecived = true;
        public bool changed;
        public bool reflectedOnMenu;
        public bool updated = true;

        private string mySettings;


        public string spheroid = string.Empty;
        public string semiMajorAxis = string.Empty;
        public string flattening = string.Empty;
        public string shiftDx = string.Empty;
        public string shiftDy = string.Empty;
        public string shiftDz = string.Empty;
        public string rotationRx = string.Empty;
        public string rotationRy = string.Empty;
        public string rotationRz = string.Empty;
        public string xyzScale = string.Empty;
        public string utm = string.Empty;
        public string longitudeOfOrigin = string.Empty;
        public string latitudeOfOrigin = string.Empty;
        public string inputScaleFactor = string.Empty;
        public string falseEast = string.Empty;
        public string falseNorth = string.Empty;

        VerifyVariables check = new VerifyVariables();

       


        /// <summary>
        /// Most bounds are doubles, but the longitude, latitude and falseEast pairs are ints, and
        /// inputScaleFactor_low stays at its default of 0.
        /// </summary>
        public double semiMajorAxis_low = 6378136;
        public double semiMajorAxis_high = 6378138;

        public double flattening_low = 296;
        public double flattening_high = 300;


        public double shiftDx_low = -1;
        public double shiftDx_high = 1;

        public double shiftDy_low = -1;
        public double shiftDy_high = 1;

        public double shiftDz_low = -1;
        public double shiftDz_high = 1;


        public double rotationRx_low = -1;
        public double rotationRx_high = 1;

        public double rotationRy_low = -1;
        public double rotationRy_high = 1;

        public double rotationRz_low = -1;
        public double rotationRz_high = 1;

        public double xyzScale_low = -1;
        public double xyzScale_high = 1;

        public int logitudeOfOrigin_low = -179;
        public int logitudeOfOrigin_high = 179;

        public int latitudeOfOrigin_low = -80;
        public int latitudeOfOrigin_high = 80;

        public double inputScaleFactor_low;
        public double inputScaleFactor_high = 1000;

        public int falseEast_low = 0;
        public int falseEast_high = 1000000;

        public double falseNorth_low = 0;
        public double falseNorth_high = 10000000;



        public bool updateValues(string settings) {
            
            updated = false;

            mySettings = settings;


            // Null settings throws here, after updated was set false, so the object stays marked
            // not updated.
            string[] lines = mySettings.Split('\n');

            for(int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].TrimEnd('\r');
            }

            // Needs at least 16 elements; otherwise every field keeps its old value while updated
            // still ends true. Example: fifteen lines each ending in "\n" give 16 elements, the
            // last one empty, so falseNorth becomes "".
            if(lines.Length >= 16) {
                spheroid = lines[0];
                semiMajorAxis = lines[1];
                flattening = lines[2];
                shiftDx = lines[3];
                shiftDy = lines[4];
                shiftDz = lines[5];
                rotationRx = lines[6];
                rotationRy = lines[7];
                rotationRz = lines[8];
                xyzScale = lines[9];

                utm = lines[10];
                longitudeOfOrigin = lines[11];
                latitudeOfOrigin = lines[12];
                inputScaleFactor = lines[13];
                falseEast = lines[14];
                falseNorth = lines[15];
            }

            // Cleared after every call, even when too few lines came and nothing was copied.
            reflectedOnMenu = false;

            updated = true;

            return true;
        }

        public int getSize(ref string returnValue) {

            if(!updated) {
                return 0;
            } else {
                // Sums the sixteen lengths without the CRLF pairs, so returnValue is 32 characters
                // longer. Example: one-character fields give 16 here and a 48-character string.
                int numStr = spheroid.Length + semiMajorAxis.Length +
                    flattening.Length +
                    shiftDx.Length +
                    shiftDy.Length +
                    shiftDz.Length +
                    rotationRx.Length +
                    rotationRy.Length +
                    rotationRz.Length + 
                    xyzScale.Length + 
                    utm.Length +
                    longitudeOfOrigin.Length + 
                    latitudeOfOrigin.Length +
                    inputScaleFactor.Length + 
                    falseEast.Length +
                    falseNorth.Length;

                // Uses the same order that updateValues reads, so feeding this text back through
                // updateValues restores every field; the trailing CRLF makes 17 elements.
                returnValue = spheroid + "\r\n" +
                    semiMajorAxis + "\r\n" +
                    flattening + "\r\n" +
                    shiftDx + "\r\n" +
                    shiftDy + "\r\n" +
                    shiftDz + "\r\n" +
                    rotationRx + "\r\n" +
                    rotationRy + "\r\n" +
                    rotationRz + "\r\n" +
                    xyzScale + "\r\n" +
                    utm + "\r\n" +
                    longitudeOfOrigin + "\r\n" + 
                    latitudeOfOrigin + "\r\n" + 
                    inputScaleFactor + "\r\n" + 
                    falseEast + "\r\n" + 
                    falseNorth + "\r\n";
                return numStr;

            }

        }

        public int makeFrame(ref byte[] dataToSend) {

            string tmpStr = "sds";

            if(getSize(ref tmpStr) < 1) {
                return 0;
            }

            dataToSend[0] = Utility.FRAME_START;
            // The cast keeps only the low 8 bits, so a payload over 250 characters wraps this
            // byte, while the CRC span below does not.
            dataToSend[1] = (byte)(tmpStr.Length + 5);
            dataToSend[2] = 0x55;

            dataToSend[3] = 0x87;
            dataToSend[4] = 0x03;

            int i = 0;
            for(; i < tmpStr.Length; i++) {
                // Each char is cast to one byte, keeping only its low 8 bits.
                dataToSend[5 + i] = ((byte)(tmpStr.ToCharArray()[i]));
            }


            // The CRC covers offsets 1 through payload plus 4, which ends on the last payload
            // byte, whatever the length byte holds.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, tmpStr.Length + 4);
            dataToSend[5 + i + 1] = Utility.FRAME_END;


            // The payload plus five header bytes, the CRC and FRAME_END.
            return tmpStr.Length + 7;
        }


    }

}
