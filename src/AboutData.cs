/*
 * Turns a newline-separated device description into named fields and a readable summary.
 * updateValues clears the public fields with resetToDefault, splits the text into lines with
 * trailing carriage returns removed, and fills the first seven fields by position. The later
 * fields are filled only when there are at least seventeen pieces and the first line is a version
 * at or above 3.1.14; then outMessage is composed. buildString returns that summary after
 * updateValues has run, and a fixed status text before then.
 */
using System;
using System.Text;

namespace QUALABEX
{
    class AboutData
    {
        public string firmware_version = string.Empty;
        public string kernel = string.Empty;
        public string gnss_sn = string.Empty;
        public string gnss_frmware = string.Empty;
        public string gps_builtin = string.Empty;
        public string contact_1 = string.Empty;
        public string contact_2 = string.Empty;
        public string contact_3 = string.Empty;

        // From v3.1.14
        public string model = string.Empty;
        public string motherboard = string.Empty;
        public string mirazo_sn = string.Empty;
        public string MCU_firmware = string.Empty;
        public string ES1_firmware = string.Empty;
        public string ES2_firmware = string.Empty;
        public string es1Frequency = string.Empty;
        public string es2Frequency = string.Empty;
        public string batteryCharger = string.Empty;


        /// <summary>
        /// Summary text composed by updateValues and returned by buildString; each update clears it
        /// before rebuilding it.
        /// </summary>
        string outMessage = string.Empty;

        /// <summary>
        /// Cleared by resetToDefault and set by updateValues; while false, buildString returns the
        /// status text instead of the summary.
        /// </summary>
        public bool updated;


        public AboutData()
        {
            resetToDefault();
        }
        public void resetToDefault()
        {
            updated = false;
            firmware_version = string.Empty;
            kernel = string.Empty;
            gnss_sn = string.Empty;
            gnss_frmware = string.Empty;
            gps_builtin = string.Empty;
            contact_1 = string.Empty;
            contact_2 = string.Empty;
            contact_3 = string.Empty;

            model = string.Empty;
            motherboard = string.Empty;
            mirazo_sn = string.Empty;
            MCU_firmware = string.Empty;
            ES1_firmware = string.Empty;
            ES2_firmware = string.Empty;
            es1Frequency = string.Empty;
            es2Frequency = string.Empty;
            batteryCharger = string.Empty;
        }
        string mySettings;
        public bool updateValues(string settings)
        {
            resetToDefault();
            mySettings = settings;
            outMessage = string.Empty;

            StringBuilder stringBuilder = new StringBuilder();
            // Split keeps empty pieces, so text ending in a newline yields one extra empty
            // element; trimming '\r' makes CRLF and LF text parse alike.
            string[] tmp = mySettings.Split('\n');
            for (int i = 0; i < tmp.Length; i++)
            {
                tmp[i] = tmp[i].TrimEnd('\r');
            }
            // At least seven pieces are needed before any field is read by position; with fewer,
            // every named field stays empty.
            if (tmp.Length > 6)
            {
                firmware_version = tmp[0];
                kernel = tmp[1];
                gnss_sn = tmp[2];
                gps_builtin = tmp[3];
                contact_1 = tmp[4];
                contact_2 = tmp[5];
                contact_3 = tmp[6];

                // With seventeen or more pieces but a first line below 3.1.14, the extended fields
                // stay empty, yet the long summary below is still produced with blank values.
                if (tmp.Length > 16)
                {
                    if (Utility.isVersionEqualOrHigher(firmware_version, "3.1.14"))
                    {
                        model = tmp[7];
                        motherboard = tmp[8];
                        mirazo_sn = tmp[9];
                        MCU_firmware = tmp[10];

                        ES1_firmware = tmp[11];
                        ES2_firmware = tmp[12];
                        es1Frequency = tmp[13];
                        es2Frequency = tmp[14];

                        batteryCharger = tmp[15];
                        gnss_frmware = tmp[16];
                    }
                }


                // The long form lists the extended fields; for example ES1_firmware "1.0" with
                // es1Frequency "200" gives the line "ES HF:1.0 (200kHz)".
                if (tmp.Length > 16)
                {
                    stringBuilder.Append("Model:" + model + "\n");
                    stringBuilder.Append("Unit S/N:" + mirazo_sn + "\n");
                    stringBuilder.Append("OS Firmware:" + firmware_version + "\n");
                    stringBuilder.Append("Kernel:" + kernel + "\n");
                    stringBuilder.Append("GNSS Module:" + gps_builtin + "\n");
                    stringBuilder.Append("GNSS S/N:" + gnss_sn + "\n");
                    stringBuilder.Append("GNSS Firmware:" + gnss_frmware + "\n");
                    stringBuilder.Append("ES HF:" + ES1_firmware + " (" + es1Frequency + "kHz)\n");
                    stringBuilder.Append("ES LF:" + ES2_firmware + " (" + es2Frequency + "kHz)\n");
                    stringBuilder.Append("Motherboard:" + motherboard + "\n");
                    stringBuilder.Append("MCU Firmware:" + MCU_firmware + "\n");
                    stringBuilder.Append("Charger:" + batteryCharger + "\n");
                }
                else if (tmp.Length > 6)
                {
                    stringBuilder.Append("OS Firmware:" + firmware_version + "\n");
                    stringBuilder.Append("Kernel:" + kernel + "\n");
                    stringBuilder.Append("GNSS Module:" + gps_builtin + "\n");
                    stringBuilder.Append("GNSS S/N:" + gnss_sn + "\n");

                }

            }

            // Pieces from index 17 onward, beyond the fixed layout, are copied into the summary
            // one per line, skipping empty ones such as the piece after a trailing newline.
            for (int i = 17; i < tmp.Length; i++)
            {
                if (tmp[i].Length > 0)
                {
                    stringBuilder.Append(tmp[i] + "\n");
                }
            }


            // The contact lines always end the summary, and the first two carry a newline, so the
            // builder is never empty and outMessage is always set; with fewer than seven pieces it
            // is just two newlines.
            stringBuilder.Append(contact_1 + "\n");
            stringBuilder.Append(contact_2 + "\n");
            stringBuilder.Append(contact_3);
            if (stringBuilder.ToString().Length > 0)
                outMessage = stringBuilder.ToString();

            updated = true;
            return true;
        }
        public string buildString()
        {
            // Before the first update, or after resetToDefault, updated is false and the fixed
            // status text is returned.
            if (updated && (outMessage.Length > 0))
            {
                return outMessage;
            }
            return "Status:Not Updated";
        }
    }
}
