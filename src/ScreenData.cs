using System;

namespace QUALABEX
{
    public static class ScreenData
    {
        public static string loggingState = string.Empty;
        public static string rtoutputState = string.Empty;
        public static string diffSource = string.Empty;
        public static string multiPurpose = string.Empty;
        public static string mode = string.Empty;
        public static string heaveError = string.Empty;
        public static string time = string.Empty;
        public static string easting = string.Empty;
        public static string northing = string.Empty;
        public static string depthA = string.Empty;
        public static string depthB = string.Empty;
        public static string gpsError = string.Empty;
        public static string esError = string.Empty;
        public static string diffError = string.Empty;
        public static string lowBattError = string.Empty;
        public static string logError = string.Empty;
        public static string fileError = string.Empty;

        public static bool updated = false;

        static string mySettings;

        public static bool updateValues(string settings)
        {
            updated = false;
            mySettings = settings;
            string[] tmp = mySettings.Split('\n');
            // Every line loses a trailing '\r' before use, so CRLF and LF text give the same
            // values.
            for (int i = 0; i < tmp.Length; i++)
            {
                tmp[i] = tmp[i].TrimEnd('\r');
            }
            // Each field needs a newline after its line, so seventeen fields need at least
            // eighteen pieces; the text must end with a newline for fileError to be read.
            if ((tmp.Length - 1) > 0)
            {
                loggingState = HomeScreenData.loggingState = tmp[0];
            }
            if ((tmp.Length - 1) > 1)
            {
                rtoutputState = HomeScreenData.rtoutputState = tmp[1];
            }
            if ((tmp.Length - 1) > 2)
            {
                diffSource = tmp[2];
            }
            if ((tmp.Length - 1) > 3)
            {
                multiPurpose = tmp[3];
            }
            if ((tmp.Length - 1) > 4)
            {
                mode = tmp[4];
            }
            if ((tmp.Length - 1) > 5)
            {
                heaveError = tmp[5];
            }
            if ((tmp.Length - 1) > 6)
            {
                time = HomeScreenData.time = tmp[6];
            }
            if ((tmp.Length - 1) > 7)
            {
                easting = tmp[7];
            }
            if ((tmp.Length - 1) > 8)
            {
                northing = tmp[8];
            }
            if ((tmp.Length - 1) > 9)
            {
                depthA = tmp[9];
            }
            if ((tmp.Length - 1) > 10)
            {
                depthB = tmp[10];
            }
            if ((tmp.Length - 1) > 11)
            {
                gpsError = tmp[11];
            }
            if ((tmp.Length - 1) > 12)
            {
                esError = tmp[12];
            }
            if ((tmp.Length - 1) > 13)
            {
                diffError = tmp[13];
            }
            if ((tmp.Length - 1) > 14)
            {
                lowBattError = tmp[14];
            }
            if ((tmp.Length - 1) > 15)
            {
                logError = tmp[15];
            }
            if ((tmp.Length - 1) > 16)
            {
                fileError = tmp[16];
            }
            // Set even when no line was read, as with text containing no newline; the method never
            // reports failure.
            updated = true;
            return true;
        }
    }
}
