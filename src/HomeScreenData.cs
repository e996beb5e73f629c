/*
 * Keeps the latest home screen status as static strings, filled by position from newline-separated
 * text. Logging state, real-time output state and time are also written to ScreenData, so both
 * screens show the values from whichever update ran last. Nothing is reset, so fields absent from
 * the text keep their earlier values.
 */
using System;

namespace QUALABEX
{
    public static class HomeScreenData
    {
        public static string loggingState = string.Empty;
        public static string rtoutputState = string.Empty;
        public static string posQuality = string.Empty;
        public static string time = string.Empty;
        public static string easting = string.Empty;
        public static string northing = string.Empty;
        public static string depthPrefix = string.Empty;
        public static string depthA = string.Empty;
        public static string depthB = string.Empty;
        public static string battery = string.Empty;
        public static string strMessages = string.Empty;

        public static bool updated = false;

        static string mySettings;

        public static bool updateValues(string settings)
        {
            // updated stays false while parsing and is set true at the end; the method always
            // returns true.
            updated = false;
            mySettings = settings;
            string[] tmp = mySettings.Split('\n');
            // Line k is read only when a newline follows it, because (tmp.Length - 1) > k needs k
            // + 2 pieces.
            if ((tmp.Length - 1) > 0)
            {
                loggingState = ScreenData.loggingState = tmp[0].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 1)
            {
                rtoutputState = ScreenData.rtoutputState = tmp[1].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 2)
            {
                posQuality = tmp[2].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 3)
            {
                time = ScreenData.time = tmp[3].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 4)
            {
                easting = tmp[4].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 5)
            {
                northing = tmp[5].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 6)
            {
                depthPrefix = tmp[6].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 7)
            {
                depthA = tmp[7].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 8)
            {
                depthB = tmp[8].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 9)
            {
                battery = tmp[9].TrimEnd('\r');
            }
            if ((tmp.Length - 1) > 10)
            {
                // Unlike the other fields, the last field keeps any trailing '\r'.
                strMessages = tmp[10];
            }
            updated = true;
            return true;
        }
    }
}
