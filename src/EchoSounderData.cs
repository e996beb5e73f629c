/*
 * Holds the settings of one echo sounder channel, which are exchanged with the device as
 * newline-separated text, along with each setting's allowed range or option list. The defaults set
 * in resetToDefault depend on the channel character given at construction and the versions given
 * to setVersion, so setVersion should come before updateValues. updateValues resets, reads up to
 * eleven settings by position through Parser, and counts them in num_values. getSize writes that
 * many values back as CRLF lines, and makeFrame wraps that text in a byte frame with length,
 * command byte, id, CRC and end marker.
 */
using System;
using System.Collections.Generic;

namespace QUALABEX
{
    public class EchoSounderData
    {
        //default values
        private int transducerFreq_low_def = 190;
        private int transducerFreq_high_def = 210;

        private int transducerFreq_inc_def = 1;

        private int pulseLen_low_def = 1;
        public int pulseLen_high_def = 35;
        public int pulseLen_inc_def = 1;

        public double blankingDist_low_def = 7.0;
        public double blankingDist_high_def = 500;
        public double blankingDist_inc_def = 1.0;

        public int detectionThreshold_low_def = 10;
        public int detectionThreshold_high_def = 50;
        public int detectionThreshold_inc_def = 1;

        public double draft_low_def = 0;
        public double draft_high_def = 10;
        public double draft_inc_def = 0.01;

        public double index_low_def = 0;
        public double index_high_def = 10;
        public double index_inc_def = 0.01;

        public int gain_low_def = 30;
        public int gain_high_def = 100;
        public int gain_inc_def = 5;

        string blankingDist_units_def = "cm";
        string index_units_def = "m";
        string draft_units_def = "m";

        /// <summary>
        /// Default option lists; they are passed to Parser only on the branch for software below
        /// 3.2.0.
        /// </summary>
        private static readonly string[] esEn_list_def = { "DISABLE", "ENABLE" };

        string[] blanking_mode_list_def = { "MANUAL", "ADAPTIVE", "MINDEPTH" };

        string[] es_mode_list_def = { "AUTO", "SHALLOW", "MANUAL" };

        private static readonly string[] tvg_list_def = { "OFF", "10", "20" };

        /// <summary>
        /// Working values. Each setting is kept as text, and getSize sends these strings back; the
        /// matching _low, _high and _inc fields hold its range and step.
        /// </summary>
        public string esEn = "";
        public int transducerFreq_low;
        public int transducerFreq_high;
        public int transducerFreq_inc;
        public string transducerFreq = "";
        public int pulseLen_low;
        public int pulseLen_high;
        public int pulseLen_inc;
        public string pulseLen = "";

        public double blankingDist_low;
        public double blankingDist_high;
        public double blankingDist_inc;

        public string blankingDist = "";
        public int detectionThreshold_low;
        public int detectionThreshold_high;
        public int detectionThreshold_inc;
        public string detectionThreshold = "";
        public string es_mode = "";
        public double draft_low;
        public double draft_high;
        public double draft_inc;
        public string draft = "";
        public double index_low;
        public double index_high;
        public double index_inc;
        public string index = "";
        public int gain_low;
        public int gain_high;
        public int gain_inc;
        public string gain = "";
        public string tvg = "";
        public string blanking_mode = String.Empty;
        string filter_enable = String.Empty;

        /// <summary>
        /// Option lists for the list-type settings; resetToDefault empties them, and updateValues
        /// replaces them with whatever Parser returns through its out arguments.
        /// </summary>
        public List<string> esEn_list = new List<string>();
        public List<string> tvg_list = new List<string>();
        public List<string> blanking_mode_list = new List<string>();
        public List<string> es_mode_list = new List<string>();

        public string blankingDist_units = "";
        public string index_units = "";
        public string draft_units = "";

        /// <summary>
        /// Number of settings read by the last updateValues; getSize writes values back in the same
        /// order, up to this count.
        /// </summary>
        private int num_values;
        /// <summary>
        /// Frame id byte. resetToDefault sets 0x11 for channel '1' and 0x12 for any other channel,
        /// updateValues replaces it with the caller's id, and makeFrame chooses the length encoding
        /// from it.
        /// </summary>
        private byte id;
        /// <summary>
        /// '1' selects the 190–210 kHz defaults; any other character selects the 20–36 kHz ones.
        /// </summary>
        char channel = '1';

        /// <summary>
        /// Version strings compared with Utility.isVersionEqualOrHigher to choose defaults and the
        /// parsing branch; they stay empty until setVersion is called.
        /// </summary>
        string softwareVersion = String.Empty;
        string esVersion = String.Empty;

        private string mySettings = String.Empty;

        public EchoSounderData(char ch)
        {
            channel = ch;
            resetToDefault();
        }

        /// <summary>
        /// Stores both versions and reapplies the defaults at once, discarding values read earlier,
        /// because several defaults depend on these versions.
        /// </summary>
        public void setVersion(string s_ver, string es_ver)
        {
            softwareVersion = s_ver;
            esVersion = es_ver;
            resetToDefault();
        }

        public bool updated;

        /// <summary>
        /// Restores working values and ranges to their defaults, empties the option lists, zeroes
        /// num_values and sets updated to false. getSize therefore reports nothing until the next
        /// successful updateValues.
        /// </summary>
        public void resetToDefault()
        {
            updated = false;
            transducerFreq_inc = transducerFreq_inc_def;

            blankingDist_high = blankingDist_high_def;
            blankingDist_inc = blankingDist_inc_def;
            draft_low = draft_low_def;
            draft_high = draft_high_def;
            draft_inc = draft_inc_def;
            index_low = index_low_def;
            index_high = index_high_def;
            index_inc = index_inc_def;

            pulseLen_low = pulseLen_low_def;
            pulseLen_inc = pulseLen_inc_def;

            detectionThreshold_low = detectionThreshold_low_def;
            detectionThreshold_high = detectionThreshold_high_def;
            detectionThreshold_inc = detectionThreshold_inc_def;

            gain_low = gain_low_def;
            gain_high = gain_high_def;
            gain_inc = gain_inc_def;

            esEn = "ENABLE";
            detectionThreshold = "30";
            index = "0";
            draft = "0";
            gain = "30";

            es_mode = "MANUAL";
            tvg = "10";

            blanking_mode = String.Empty;
            filter_enable = String.Empty;

            blanking_mode_list.Clear();
            esEn_list.Clear();
            tvg_list.Clear();
            blanking_mode_list.Clear();
            es_mode_list.Clear();

            blankingDist_units = blankingDist_units_def;
            index_units = index_units_def;
            draft_units = draft_units_def;
            // Each branch also rewrites the *_def fields it uses, so the older parsing branch and
            // later resets see the bounds for this channel and version.
            if (channel == '1')
            //190 to 210 kHz 
            {
                //3.1.8
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.8"))
                {
                    // Example: software "3.1.8" or later allows pulse lengths up to 35 on this
                    // channel; an earlier version allows 30.
                    pulseLen_high_def = 35;
                    pulseLen_high = 35;
                }
                else
                {
                    pulseLen_high_def = 30;
                    pulseLen_high = 30;
                }

                // The constructor runs resetToDefault, and this assignment or the one in the other
                // branch always replaces the initializer list before any parse uses it.
                es_mode_list_def = new string[] { "MANUAL", "AUTO", "SHALLOW" };

                transducerFreq_low_def = 190;
                transducerFreq_high_def = 210;
                pulseLen_inc_def = 1;

                blankingDist_low_def = 7.0;

                blankingDist_low = blankingDist_low_def;
                transducerFreq_low = transducerFreq_low_def;
                transducerFreq_high = transducerFreq_high_def;
                pulseLen_high = pulseLen_high_def;
                transducerFreq = "200";
                blankingDist = "50";
                pulseLen = "5";
                id = 0x11;
            }
            else
            {
                // On this channel, SHALLOW is offered as a third mode only when the software is at
                // least 3.1.9 and the sounder version at least 3.1.0.
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9") && Utility.isVersionEqualOrHigher(esVersion, "3.1.0"))
                {
                    //3.1.9 new commands
                    es_mode_list_def = new string[] { "MANUAL", "AUTO", "SHALLOW" };
                }
                else
                {
                    es_mode_list_def = new string[] { "MANUAL", "AUTO" };
                }
                // From software 3.1.12 the lower blanking bound on this channel is 50 instead of
                // 7.0.
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.12"))
                {
                    blankingDist_low_def = 50;
                    blankingDist_low = 50;
                }
                else
                {
                    blankingDist_low_def = 7.0;
                    blankingDist_low = 7.0;
                }

                //3.1.8
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.8"))
                {
                    pulseLen_high_def = 30;
                    pulseLen_high = 30;
                }
                else
                {
                    pulseLen_high_def = 20;
                    pulseLen_high = 20;
                }

                transducerFreq_low_def = 20;
                transducerFreq_high_def = 36;
                pulseLen_inc_def = 1;

                transducerFreq_low = 20;
                transducerFreq_high = 36;
                pulseLen_high = pulseLen_high_def;
                transducerFreq = "33";
                blankingDist = "100";
                pulseLen = "2";
                id = 0x12;
            }
            // Zeroed so that counts never carry over from an earlier update into getSize.
            num_values = 0;
        }

        /// <summary>
        /// Parses settings by position into the working fields. On success, err_msg gets one entry
        /// per setting read (the field name if the error flag is set after that call, otherwise an
        /// empty string) and updated becomes true. When Parser rejects a line, err_msg is left
        /// holding only a message quoting that line, and false is returned with updated still
        /// false.
        /// </summary>
        public bool updateValues(byte idd, string settings, List<string> err_msg)
        {
            // Resetting first means settings absent from this text take their defaults rather than
            // keeping values from an earlier call.
            resetToDefault();
            id = idd;
            bool error = false;
            mySettings = settings;
            err_msg.Clear();
            string[] tmp = mySettings.Split('\n');
            for (int i = 0; i < tmp.Length; i++)
            {
                tmp[i] = tmp[i].TrimEnd('\r');
            }
            // From software 3.2.0, ranges and steps come back from Parser through out arguments
            // and no default option list is passed. Below 3.2.0, the fixed *_def bounds and
            // default lists are handed to Parser, and the range fields keep their reset values.
            if (Utility.isVersionEqualOrHigher(softwareVersion, "3.2.0"))
                #region new
            {
                // error starts false and is passed by ref to every Parser call below; each err_msg
                // tag reflects its value right after that call.
                if ((tmp.Length - 1) > 0)
                {
                    if (!Parser.parsingStrList(tmp[0], out esEn, out esEn_list, null, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("ES_enable parsing error: {0}\n", tmp[0]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("esEn");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 1)
                {
                    if (!Parser.parsingIntRange(tmp[1], out transducerFreq, out transducerFreq_low, out transducerFreq_high, out transducerFreq_inc, transducerFreq_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Frequency parsing error: {0}\n", tmp[1]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("transducerFreq");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 2)
                {
                    if (!Parser.parsingIntRange(tmp[2], out pulseLen, out pulseLen_low, out pulseLen_high, out pulseLen_inc, pulseLen_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Pulse length parsing error: {0}\n", tmp[2]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("pulseLen");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 3)
                {
                    // Blanking distance, index and draft are read as doubles with a units string;
                    // the units hold the reset defaults cm, m and m until Parser assigns them.
                    if (!Parser.parsingDoubleRange(tmp[3], out blankingDist, out blankingDist_low, out blankingDist_high, out blankingDist_inc, out blankingDist_units, blankingDist_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Blanking distance parsing error: {0}\n", tmp[3]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("blankingDist");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 4)
                {
                    if (!Parser.parsingIntRange(tmp[4], out detectionThreshold, out detectionThreshold_low, out detectionThreshold_high, out detectionThreshold_inc, detectionThreshold_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Detection threshold parsing error: {0}\n", tmp[4]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("detectionThreshold");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 5)
                {
                    if (!Parser.parsingDoubleRange(tmp[5], out index, out index_low, out index_high, out index_inc, out index_units, index_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Index parsing error: {0}\n", tmp[5]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("index");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 6)
                {
                    if (!Parser.parsingDoubleRange(tmp[6], out draft, out draft_low, out draft_high, out draft_inc, out draft_units, draft_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Draft parsing error: {0}\n", tmp[6]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("draft");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 7)
                {
                    if (!Parser.parsingIntRange(tmp[7], out gain, out gain_low, out gain_high, out gain_inc, gain_inc_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Gain parsing error: {0}\n", tmp[7]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("gain");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 8)
                {
                    if (!Parser.parsingStrList(tmp[8], out es_mode, out es_mode_list, null, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("ES Mode parsing error: {0}\n", tmp[8]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("es_mode");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 9)
                {
                    if (!Parser.parsingStrList(tmp[9], out tvg, out tvg_list, null, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("TVG parsing error: {0}\n", tmp[9]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("tvg");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                // How the eleventh line is read depends on the versions. With software at least
                // 3.1.9 and sounder at least 3.1.2, it is a blanking mode list. With software from
                // 2.1.2 up to but below 3.1.9, it is stored raw as filter_enable. Otherwise it is
                // skipped with no err_msg entry, though num_values still counts it.
                if ((tmp.Length - 1) > 10)
                {
                    if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9") && Utility.isVersionEqualOrHigher(esVersion, "3.1.2"))
                    {
                        if (!Parser.parsingStrList(tmp[10], out blanking_mode, out blanking_mode_list, null, ref error))
                        {
                            err_msg.Clear();
                            err_msg.Add(String.Format("Blanking mode parsing error: {0}\n", tmp[10]));
                            return false;
                        }
                        if (error)
                            err_msg.Add("blanking_mode");
                        else
                            err_msg.Add("");
                        // Only one of blanking_mode and filter_enable holds text at a time, and
                        // getSize sends whichever one the version test selects.
                        filter_enable = String.Empty;
                    }
                    else if (Utility.isVersionEqualOrHigher(softwareVersion, "2.1.2") && (!Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9")))
                    {
                        filter_enable = tmp[10];
                        blanking_mode = String.Empty;
                        err_msg.Add("");
                    }
                    num_values++;
                }
            }
            #endregion new
            else
            {
                if ((tmp.Length - 1) > 0)
                {
                    if (!Parser.parsingStrList(tmp[0], out esEn, out esEn_list, esEn_list_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("ES_enable parsing error: {0}\n", tmp[0]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("esEn");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 1)
                {
                    if (!Parser.parsingIntRange(tmp[1], out transducerFreq, transducerFreq_low_def, transducerFreq_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Frequency parsing error: {0}\n", tmp[1]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("transducerFreq");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 2)
                {
                    if (!Parser.parsingIntRange(tmp[2], out pulseLen, pulseLen_low_def, pulseLen_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Pulse length parsing error: {0}\n", tmp[2]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("pulseLen");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 3)
                {
                    if (!Parser.parsingDoubleRange(tmp[3], out blankingDist, blankingDist_low_def, blankingDist_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Blanking distance parsing error: {0}\n", tmp[3]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("blankingDist");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 4)
                {
                    if (!Parser.parsingIntRange(tmp[4], out detectionThreshold, detectionThreshold_low_def, detectionThreshold_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Detection threshold parsing error: {0}\n", tmp[4]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("detectionThreshold");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 5)
                {

                    if (!Parser.parsingDoubleRange(tmp[5], out index, index_low_def, index_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Index parsing error: {0}\n", tmp[5]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("index");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 6)
                {
                    if (!Parser.parsingDoubleRange(tmp[6], out draft, draft_low_def, draft_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Draft parsing error: {0}\n", tmp[6]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("draft");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 7)
                {
                    if (!Parser.parsingIntRange(tmp[7], out gain, gain_low_def, gain_high_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("Gain parsing error: {0}\n", tmp[7]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("gain");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 8)
                {
                    if (!Parser.parsingStrList(tmp[8], out es_mode, out es_mode_list, es_mode_list_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("ES Mode parsing error: {0}\n", tmp[8]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("es_mode");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                if ((tmp.Length - 1) > 9)
                {
                    if (!Parser.parsingStrList(tmp[9], out tvg, out tvg_list, tvg_list_def, ref error))
                    {
                        err_msg.Clear();
                        err_msg.Add(String.Format("TVG parsing error: {0}\n", tmp[9]));
                        return false;
                    }
                    if (error)
                        err_msg.Add("tvg");
                    else
                        err_msg.Add("");
                    num_values++;
                }
                // Same version rule for the eleventh line as in the newer branch, except that the
                // default blanking mode list is passed to Parser.
                if ((tmp.Length - 1) > 10)
                {
                    if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9") && Utility.isVersionEqualOrHigher(esVersion, "3.1.2"))
                    {
                        if (!Parser.parsingStrList(tmp[10], out blanking_mode, out blanking_mode_list, blanking_mode_list_def, ref error))
                        {
                            err_msg.Clear();
                            err_msg.Add(String.Format("Blanking mode parsing error: {0}\n", tmp[10]));
                            return false;
                        }
                        if (error)
                            err_msg.Add("blanking_mode");
                        else
                            err_msg.Add("");
                        filter_enable = String.Empty;
                    }
                    else if (Utility.isVersionEqualOrHigher(softwareVersion, "2.1.2") && (!Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9")))
                    {
                        filter_enable = tmp[10];
                        blanking_mode = String.Empty;
                        err_msg.Add("");
                    }

                    num_values++;
                }
            }
            // Reached only when every line present parsed; getSize returns nothing until this flag
            // is set.
            updated = true;
            return true;
        }

        /// <summary>
        /// Rebuilds the settings text in returnValue, with each of the first num_values settings
        /// followed by CRLF, and returns the total length of the values without separators.
        /// Example: esEn "ENABLE" and transducerFreq "200" with num_values 2 give
        /// "ENABLE\r\n200\r\n" (13 characters) and a return of 9. When updated is false it returns
        /// 0 and leaves the string empty.
        /// </summary>
        public int getSize(ref string returnValue)
        {
            returnValue = String.Empty;
            int size = 0;
            if (!updated)
            {
                return 0;
            }
            if (num_values > 0)
            {
                size += esEn.Length;
                returnValue += esEn;
                returnValue += "\r\n";
            }
            if (num_values > 1)
            {
                size += transducerFreq.Length;
                returnValue += transducerFreq;
                returnValue += "\r\n";
            }
            if (num_values > 2)
            {
                size += pulseLen.Length;
                returnValue += pulseLen;
                returnValue += "\r\n";
            }
            if (num_values > 3)
            {
                size += blankingDist.Length;
                returnValue += blankingDist;
                returnValue += "\r\n";
            }
            if (num_values > 4)
            {
                size += detectionThreshold.Length;
                returnValue += detectionThreshold;
                returnValue += "\r\n";
            }
            if (num_values > 5)
            {
                size += index.Length;
                returnValue += index;
                returnValue += "\r\n";
            }
            if (num_values > 6)
            {
                size += draft.Length;
                returnValue += draft;
                returnValue += "\r\n";
            }
            if (num_values > 7)
            {
                size += gain.Length;
                returnValue += gain;
                returnValue += "\r\n";
            }
            if (num_values > 8)
            {
                size += es_mode.Length;
                returnValue += es_mode;
                returnValue += "\r\n";
            }
            if (num_values > 9)
            {
                size += tvg.Length;
                returnValue += tvg;
                returnValue += "\r\n";
            }
            // Uses the same version test as updateValues, so the eleventh value written back is
            // the kind that was read.
            if (num_values > 10)
            {
                if (Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9") && Utility.isVersionEqualOrHigher(esVersion, "3.1.2"))
                {
                    size += blanking_mode.Length;
                    returnValue += blanking_mode;
                    returnValue += "\r\n";
                }
                else if (Utility.isVersionEqualOrHigher(softwareVersion, "2.1.2") && (!Utility.isVersionEqualOrHigher(softwareVersion, "3.1.9")))
                {
                    size += filter_enable.Length;
                    returnValue += filter_enable;
                    returnValue += "\r\n";
                }
            }
            return size;
        }

        /// <summary>
        /// Builds a frame in the caller's buffer and returns its length, or 0 when there is nothing
        /// to send. Layout: start byte, two length bytes, 0x87, id, the settings text, CRC, end
        /// byte. dataToSend must hold at least the text length plus 7 bytes.
        /// </summary>
        public int makeFrame(ref byte[] dataToSend)
        {
            // The initial text is discarded, because getSize clears returnValue first.
            String _mySettings = "sds";
            if (getSize(ref _mySettings) < 1)
                return 0;

            // The length is the text length plus five. Ids 0x91 and 0x92 store it low byte first:
            // 300 text characters give 305 = 0x0131, so byte 1 is 0x31 and byte 2 is 0x01.
            if ((this.id == 0x91) || (this.id == 0x92))
            {
                int lenByte0 = ((_mySettings.Length + 5 - 0x00) & 0xff);
                int lenByte1 = (((_mySettings.Length + 5) & 0xff00) >> 8);
                dataToSend[1] = (byte)lenByte0;
                dataToSend[2] = (byte)lenByte1;
            }
            else if ((this.id == 0x11) || (this.id == 0x12))
            {
                // Ids 0x11 and 0x12 keep the length in one byte and put 0x55 in byte 2; for any
                // other id, bytes 1 and 2 keep whatever the caller left there.
                dataToSend[1] = (byte)(_mySettings.Length + 5);
                dataToSend[2] = 0x55;
            }

            dataToSend[0] = Utility.FRAME_START;

            dataToSend[3] = 0x87;
            dataToSend[4] = this.id;
            int i;
            for (i = 0; i < _mySettings.Length; i++)
            {
                // Each char is narrowed to a byte, keeping its low 8 bits.
                dataToSend[5 + i] = (byte)(_mySettings.ToCharArray()[i]);
            }

            // The CRC covers length-1 bytes starting at offset 1, which is everything from the
            // first length byte to the last payload byte.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, _mySettings.Length + 4);
            dataToSend[5 + i + 1] = Utility.FRAME_END;
            // Example: 13 text characters give length byte 18, the CRC over bytes 1 to 17 stored
            // at index 18, the end byte at 19, and a return of 20.
            return _mySettings.Length + 7;
        }
    }
}
