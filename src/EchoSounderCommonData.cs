/*
 * Holds the common echo sounder settings: allowed ranges, steps and units, plus the current values
 * kept as strings. It parses a newline-separated settings text into these fields and writes the
 * values back out as a byte frame. setVersion stores the software version and resets to defaults;
 * that version sets the sound velocity default range and which text format updateValues expects,
 * so call setVersion before updateValues. updateValues parses up to seven lines in a fixed order
 * and counts them in num_values. getSize and makeFrame then send only that many values, and only
 * after updateValues has returned true.
 */
using System;
using System.Collections.Generic;
namespace QUALABEX
{
    /// <summary>
    /// Mutable settings holder; fields are public and are reassigned directly by the Parser calls
    /// in updateValues.
    /// </summary>
    public class EchoSounderCommonData
    {
        /// <summary>
        /// Fixed max depth limits used by resetToDefault; the older settings format also passes
        /// them straight to the parser.
        /// </summary>
        private const double maxDepth_low_def = 2.0;
        private const double maxDepth_high_def = 200;
        private const double maxDepth_inc_def = 1.0;

        private const string maxDepth_units_def = "m";
        private const int pingPerSec_low_def = 1;
        private const int pingPerSec_high_def = 20;
        private const int pingPerSec_inc_def = 1;

        private const double waterTemp_low_def = 1.0;
        private const double waterTemp_high_def = 35.0;
        private const double waterTemp_inc_def = 0.1;
        private const string waterTemp_units_def = "°C";

        /// <summary>
        /// Not const, unlike the other defaults, because resetToDefault rewrites both sound
        /// velocity bounds according to the software version.
        /// </summary>
        private double soundVeloc_low_def = 1250;
        private double soundVeloc_high_def = 1850.0;
        private const double soundVeloc_inc_def = 0.01;
        private const string soundVeloc_units_def = "m/s";


        private const double salinity_low_def = 0.05;
        private const double salinity_high_def = (double)40;
        private const double salinity_inc_def = 0.05;
        /// <summary>
        /// Number of settings lines parsed in the last updateValues call; getSize emits exactly
        /// this many values, in parse order.
        /// </summary>
        private int num_values = 0;

        public double maxDepth_low = maxDepth_low_def;
        public double maxDepth_high = maxDepth_high_def;
        /// <summary>
        /// The constructor calls resetToDefault, which replaces this 0.01 with maxDepth_inc_def
        /// (1.0), so this initializer never survives construction.
        /// </summary>
        public double maxDepth_inc = 0.01;
        public int pingPerSec_low = pingPerSec_low_def;
        public int pingPerSec_high = pingPerSec_high_def;
        public int pingPerSec_inc = pingPerSec_inc_def;
        public double waterTemp_low = waterTemp_low_def;
        public double waterTemp_high = waterTemp_high_def;
        public double waterTemp_inc = waterTemp_inc_def;

        public double soundVeloc_low = (double)1250;
        public double soundVeloc_high = (double)1850;
        /// <summary>
        /// Likewise replaced by soundVeloc_inc_def (0.01) on every reset.
        /// </summary>
        public double soundVeloc_inc = 0.001;

        /// <summary>
        /// Option lists filled through the out parameters of Parser.parsingStrList; resetToDefault
        /// clears whatever list is currently held.
        /// </summary>
        public List<string> soundVeloc_mode_list = new List<string>();
        public List<string> sampleRate_list = new List<string>();

        public double salinity_low = salinity_low_def;
        public double salinity_high = salinity_high_def;
        public double salinity_inc = salinity_inc_def;

        /// <summary>
        /// These seven strings, in this order, are what getSize joins into the frame payload.
        /// </summary>
        public string maxDepth = "", pingPerSec = "", waterTemp = "", salinity = "", soundVeloc = "", soundVeloc_mode = "", sampleRate = ""; //result values (strings)
        public string maxDepth_units = "";
        public string waterTemp_units = "";
        public string soundVeloc_units = "";

        private string softwareVersion = String.Empty;
        private string esVersion = String.Empty;

        /// <summary>
        /// Frame id byte written at offset 4 of the frame; it is COMMON_DATA_ID after a reset and
        /// the caller's id after updateValues.
        /// </summary>
        private byte id;
        /// <summary>
        /// Set true only when updateValues reaches its end; while it is false, getSize returns 0
        /// and makeFrame builds nothing.
        /// </summary>
        public bool updated = false;
                
        /// <summary>
        /// Raw settings text from the most recent updateValues call.
        /// </summary>
        private string mySettings = String.Empty;

        /// <summary>
        /// Runs before any version is set, so the sound velocity range comes from whatever
        /// isVersionEqualOrHigher returns for an empty version string.
        /// </summary>
        public EchoSounderCommonData()
        {
            resetToDefault();
        }
        /// <summary>
        /// Resets after storing the versions because the sound velocity bounds depend on
        /// softwareVersion.
        /// </summary>
        public void setVersion(string s_ver, string es_ver)
        {
            softwareVersion = s_ver;
            esVersion = es_ver;
            resetToDefault();
        }

        /// <summary>
        /// Restores every limit, step, unit and value to its default and clears updated and
        /// num_values. Until the next successful updateValues, getSize therefore returns 0.
        /// </summary>
        public void resetToDefault()
        {
            updated = false;
            // From software 3.1.9 on, the sound velocity range is 1250 to 1850 m/s; older versions
            // get 1350 to 1750 m/s.
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9")) 
            { 
                soundVeloc_low_def = 1250;
                soundVeloc_high_def = 1850.0;
                soundVeloc_low = soundVeloc_low_def;
                soundVeloc_high = soundVeloc_high_def;
            }
            else
            {
                soundVeloc_low_def = 1350;
                soundVeloc_high_def = 1750.0;
                soundVeloc_low = soundVeloc_low_def;
                soundVeloc_high = soundVeloc_high_def;
            }

            maxDepth_low = maxDepth_low_def;
            maxDepth_high = maxDepth_high_def;
            maxDepth_inc = maxDepth_inc_def;
            pingPerSec_low = pingPerSec_low_def;
            pingPerSec_high = pingPerSec_high_def;
            pingPerSec_inc = pingPerSec_inc_def;

            waterTemp_low = waterTemp_low_def;
            waterTemp_high = waterTemp_high_def;
            waterTemp_inc = waterTemp_inc_def;

            soundVeloc_inc = soundVeloc_inc_def;

            salinity_low = salinity_low_def;
            salinity_high = salinity_high_def;
            salinity_inc = salinity_inc_def;

            //initial values
            maxDepth = "30.0";
            // Default value strings; a field keeps its default when updateValues stops before
            // reaching that field's line.
            pingPerSec = "1";
            waterTemp = "25.0";
            salinity = "0.05";
            soundVeloc = "1497";
            soundVeloc_mode = "AUTO";
            sampleRate = "5";

            soundVeloc_mode_list.Clear();
            sampleRate_list.Clear();

            maxDepth_units = maxDepth_units_def;
            waterTemp_units = waterTemp_units_def;
            soundVeloc_units = soundVeloc_units_def;

            // updateValues overwrites this with the id it is given.
            id = MIRAZO_UI_MODES.COMMON_DATA_ID;
            num_values = 0;
        }

        /// <summary>
        /// Default option lists, passed to parsingStrList only in the pre-3.2.0 branch; the 3.2.0
        /// branch passes null instead.
        /// </summary>
        private static readonly string[] soundVeloc_mode_list_def = { "CALCUL", "MANUAL" };
        private static readonly string[] sampleRate_list_def = { "HD", "SD", "LD" };

        /// <summary>
        /// Returns false as soon as Parser rejects a line; err_msg then holds only that line's
        /// message. On success err_msg gets one entry per parsed line, in order: the field name
        /// when parseError is set, otherwise an empty string. A failed call leaves updated false,
        /// so nothing is framed.
        /// </summary>
        public bool updateValues(byte idd, string settings, List<string> err_msg)
        {
            // Resetting first restores defaults for fields the text does not reach and keeps
            // updated false until the parse finishes.
            resetToDefault();
            id = idd;
            bool parseError = false;
            err_msg.Clear();

            mySettings = settings;
           

            // Line n of the text maps to one fixed field: 0 max depth, 1 ping rate, 2 water
            // temperature, 3 salinity, 4 sound velocity, 5 sound velocity mode, 6 sample rate.
            string[] items = mySettings.Split('\n');

            for (int i = 0; i < items.Length; i++)
            {
                // Removes the carriage return left by CRLF line endings, so "30.0\r\n" gives
                // "30.0".
                items[i] = items[i].TrimEnd('\r'); //for windows encoding based on \r\n
            }

            // From 3.2.0 on, each line carries its own range and step (and units for depth,
            // temperature and velocity), which overwrite the limit fields. The *_inc_def constant
            // is passed as the fallback step.
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
            {


                if (items.Length - 1 > 0)
                {
                    // maxDepth_inc_def (1.0) is the fallback step for max depth.
                    if (!Parser.parsingDoubleRange(items[0], out maxDepth, out maxDepth_low, out maxDepth_high, out maxDepth_inc, out maxDepth_units, 
                        maxDepth_inc_def, ref parseError))
                    {
                        // The cleared list drops the per-line entries already added, leaving the
                        // one failure message.
                        err_msg.Clear();
                        err_msg.Add(String.Format("Max depth parsing error: {0}\n", items[0]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("maxDepth");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        // num_values counts only lines that passed, which is how getSize knows how
                        // many values to emit.
                        num_values++;
                    }
                }
                if (items.Length - 1 > 1)
                {
                    // The ping rate takes no units output; pingPerSec_units does not exist.
                    if (!Parser.parsingIntRange(items[1], out pingPerSec, out pingPerSec_low, out pingPerSec_high, out pingPerSec_inc, pingPerSec_inc_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Ping rate parsing error: {0}\n", items[1]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("pingPerSec");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 2)
                {
                    if (!Parser.parsingDoubleRange(items[2], out waterTemp, out waterTemp_low, out waterTemp_high, out waterTemp_inc, out waterTemp_units, waterTemp_inc_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Water temp parsing error: {0}\n", items[2]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("waterTemp");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 3)
                {
                    // Salinity gets no units output, unlike depth, temperature and velocity.
                    if (!Parser.parsingDoubleRange(items[3], out salinity, out salinity_low, out salinity_high, out salinity_inc, 
                        salinity_inc_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Salinity parsing error: {0}\n", items[3]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("salinity");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 4)
                {
                    if (!Parser.parsingDoubleRange(items[4], out soundVeloc, out soundVeloc_low,
                        out soundVeloc_high,
                        out soundVeloc_inc, out soundVeloc_units, soundVeloc_inc_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sound velocity parsing error: {0}\n", items[4]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("soundVeloc");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 5)
                {
                    // The 3.2.0 format supplies no default option list here; the choices are
                    // expected from the line itself.
                    if (!Parser.parsingStrList(items[5], out soundVeloc_mode, out soundVeloc_mode_list, null, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sound velocity mode parsing error: {0}\n", items[5]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("soundVeloc_mode");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 6)
                {
                    if (!Parser.parsingStrList(items[6], out sampleRate, out sampleRate_list, null, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sample rate parsing error: {0}\n", items[6]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("sampleRate");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
            }
            else //softwareVersion < "3.2.0"
            {
                // The older format parses only a value, checked against limits given here rather
                // than read from the text.
                if (items.Length - 1 > 0)
                {
                    // The lower limit maxDepth_low_def (2.0) is fixed and does not come from maxDepth_low.
                    if (!Parser.parsingDoubleRange(items[0], out maxDepth, maxDepth_low_def, maxDepth_high_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Max depth parsing error: {0}\n", items[0]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("maxDepth");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 1)
                {
                    // These limits are the pingPerSec defaults that resetToDefault has just
                    // restored.
                    if (!Parser.parsingIntRange(items[1], out pingPerSec, pingPerSec_low, pingPerSec_high, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Ping rate parsing error: {0}\n", items[1]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("pingPerSec");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 2)
                {
                    if (!Parser.parsingDoubleRange(items[2], out waterTemp, waterTemp_low, waterTemp_high, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Water temp parsing error: {0}\n", items[2]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("waterTemp");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 3)
                {
                    if (!Parser.parsingDoubleRange(items[3], out salinity, salinity_low, salinity_high, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Salinity parsing error: {0}\n", items[3]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("salinity");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 4)
                {
                    // The bounds are the version-dependent range set in resetToDefault, for
                    // example 1350 to 1750 for versions before 3.1.9.
                    if (!Parser.parsingDoubleRange(items[4], out soundVeloc, soundVeloc_low, 
                        soundVeloc_high,
                        ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sound velocity parsing error: {0}\n", items[4]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("soundVeloc");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 5)
                {
                    // The fixed CALCUL/MANUAL list is passed to the parser in this format.
                    if (!Parser.parsingStrList(items[5], out soundVeloc_mode, out soundVeloc_mode_list, soundVeloc_mode_list_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sound velocity mode parsing error: {0}\n", items[5]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("soundVeloc_mode");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }
                if (items.Length - 1 > 6)
                {
                    // The fixed HD/SD/LD list is passed to the parser in this format.
                    if (!Parser.parsingStrList(items[6], out sampleRate, out sampleRate_list, sampleRate_list_def, ref parseError))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Sample rate parsing error: {0}\n", items[6]));
                        return false;
                    }
                    else
                    {
                        if (parseError)
                        {
                            err_msg.Add("sampleRate");
                        }
                        else
                        {
                            err_msg.Add("");
                        }
                        num_values++;
                    }
                }

            }

            // Reached only if no line failed; this enables getSize and makeFrame.
            updated = true;

            return true;
        }

        /// <summary>
        /// Puts the first num_values values into returnValue, each followed by "\r\n", and returns
        /// the sum of the value lengths without separators. For example, with num_values 2,
        /// maxDepth "30.0" and pingPerSec "1", it returns 5 and returnValue is "30.0\r\n1\r\n" (9
        /// characters).
        /// </summary>
        public int getSize(ref string returnValue)
        {
            // Cleared first so the caller's string is replaced even when 0 is returned.
            returnValue = "";
            int s = 0;
            if (!updated)
            {
                // Also returns 0 when updated is true but num_values is 0, since no value is
                // appended.
                return 0;
            }

            if (num_values > 0)
            {
                s += maxDepth.Length;
                returnValue += maxDepth + "\r\n";
            }
            if (num_values > 1)
            {
                s += pingPerSec.Length;
                returnValue += pingPerSec + "\r\n";
            }
            if (num_values > 2)
            {
                s += waterTemp.Length;
                returnValue += waterTemp + "\r\n";
            }
            if (num_values > 3)
            {
                s += salinity.Length;
                returnValue += salinity + "\r\n";
            }
            if (num_values > 4)
            {
                s += soundVeloc.Length;
                returnValue += soundVeloc + "\r\n";
            }
            if (num_values > 5)
            {
                s += soundVeloc_mode.Length;
                returnValue += soundVeloc_mode + "\r\n";
            }
            if (num_values > 6)
            {
                s += sampleRate.Length;
                returnValue += sampleRate + "\r\n";
            }

            return s;
        }

        public int makeFrame(ref byte[] dataToSend)
        {
   
            // The starting text is discarded, because getSize overwrites payload before it is
            // used.
            string payload = "sds";
            // The count test uses value lengths only; everything after it uses payload.Length,
            // which includes the CRLF separators.
            if (getSize(ref payload)<1)
                return 0;

            // For boot settings, payload length plus 5 is stored as two bytes, low byte first; 300
            // payload characters give 305 = 0x131, so byte 1 is 0x31 and byte 2 is 0x01. Other ids
            // store it in one byte, and byte 2 is a fixed 0x55.
            if (id == MIRAZO_UI_MODES.BOOT_SETTINGS_ID)
            {
                int lengthLsb = (payload.Length + 5) & 0xFF;
                int lengthMsb = ((payload.Length + 5) & 0xFF00) >> 8;
                dataToSend[1] = (byte)lengthLsb;
                dataToSend[2] = (byte)lengthMsb;
            }
            else
            {
                // The cast keeps only the low 8 bits, so a payload longer than 250 characters
                // wraps here.
                dataToSend[1] = (byte)(payload.Length + 5);
                dataToSend[2] = 0x55; //85
            }

            //make head;
            dataToSend[0] = Utility.FRAME_START;
            dataToSend[3] = 0x87;//135
            // Byte 4 is the id from updateValues, or COMMON_DATA_ID after a reset.
            dataToSend[4] = id;
            //fill data
            int j;
            // Each payload character is cast to a byte, keeping its low 8 bits. The CRC goes right
            // after the payload and is computed by calculateCRC with arguments 1 and
            // payload.Length + 4. The end byte follows the CRC.
            for (j = 0; j < payload.Length; j++)
                dataToSend[5 + j] = (byte)payload.ToCharArray()[j];

            //compute crc
            dataToSend[5 + j] = Utility.calculateCRC(dataToSend, 1, payload.Length + 4);

            //append ending
            dataToSend[5 + j + 1] = Utility.FRAME_END;

            // Total bytes written: the start byte, four header bytes, the payload, the CRC and the
            // end byte. A 9-character payload writes 16 bytes, so dataToSend must hold at least
            // payload.Length + 7 bytes.
            return payload.Length + 7;

        }
        
    }
}
