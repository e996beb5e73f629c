/*
 * Parses a nineteen-line settings text into string fields, option lists and numeric ranges, then
 * turns the fields back into a framed byte message. resetToDefault clears the strings and lists
 * and restores the three frequency ranges and the period range to their constant defaults.
 * updateValues calls it, then reads lines in a fixed order, counting them in num_values and adding
 * one err_msg entry per list or range line. getSize joins the first num_values fields with CRLF,
 * putting NONE in the two option slots. makeFrame wraps that text with a start byte, length, 0x87,
 * id, CRC and end byte.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace QUALABEX
{
    #region RTCMDATA
    public class RtcmData
    {
        /// <summary>
        /// Default low, high and step values; resetToDefault copies them into the public range
        /// fields, and each step default is also handed to the range parser for its settings line.
        /// </summary>
        private const double marinestarFreq_low_def     = 1475.42;
        private const double marinestarFreq_high_def    = 1675.42;
        private const double marinestarFreq_inc_def     = 0.0001;

        private const double internalRadioFreq_low_def  = 403.0;
        private const double internalRadioFreq_high_def = 473.0;
        private const double internalRadioFreq_inc_def  = 0.1;

        private const double atlasFreq_low_def          = 1475.42;
        private const double atlasFreq_high_def         = 1675.42;
        private const double atlasFreq_inc_def          = 0.0001;

        private const int rtcmSteadylinePeriod_low_def  = 1;
        private const int rtcmSteadylinePeriod_high_def = 120;
        private const int rtcmSteadylinePeriod_inc_def  = 1;

        /// <summary>
        /// Count of settings lines read by the last updateValues, 0 to 19; getSize emits exactly
        /// that many leading fields.
        /// </summary>
        private int num_values;

        /// <summary>
        /// Option lists filled by the list parser for their settings lines; resetToDefault clears
        /// them before each parse.
        /// </summary>
        public List<string> rtcmSource_list     = new List<string>();
        public List<string> rtcmVersion_list    = new List<string>();
        public List<string> rtcmExtBaud_list    = new List<string>();

        public List<string> marinestarBaud_list            = new List<string>();
        public List<string> internalRadioSpacing_list      = new List<string>();    
        public List<string> internalRadioCompat_list       = new List<string>();  

        public List<string> terrastarAutoManual_list        = new List<string>();  
        public List<string> terrastarManualChannel_list     = new List<string>();  

        public List<string> atlasAutoManual_list            = new List<string>();   
        public List<string> atlasBaud_list                  = new List<string>();   
        public List<string> rtcmSteadylineEn_list           = new List<string>();   

        /// <summary>
        /// Current bounds and step. They are passed as out arguments when parsed, so the parser
        /// always assigns them and the defaults remain only while their settings line is absent.
        /// </summary>
        public double marinestarFreq_low    = marinestarFreq_low_def;
        public double marinestarFreq_high   = marinestarFreq_high_def;
        public double marinestarFreq_inc    = marinestarFreq_inc_def;
        
        public double internalRadioFreq_low    = internalRadioFreq_low_def;
        public double internalRadioFreq_high   = internalRadioFreq_high_def;
        public double internalRadioFreq_inc    = internalRadioFreq_inc_def;

        public double atlasFreq_low    = atlasFreq_low_def;
        public double atlasFreq_high   = atlasFreq_high_def;
        public double atlasFreq_inc    = atlasFreq_inc_def;

        public int rtcmSteadylinePeriod_low    = rtcmSteadylinePeriod_low_def;
        public int rtcmSteadylinePeriod_high   = rtcmSteadylinePeriod_high_def; 
        public int rtcmSteadylinePeriod_inc    = rtcmSteadylinePeriod_inc_def;

        public string rtcmSource = string.Empty;
        public string rtcmVersion = string.Empty; 
        
        public string rtcmSourceOptions = string.Empty;
        public string rtcmVersionOptions = string.Empty; 

        public string rtcmExtBaud   = string.Empty;
        public string marinestarSN  = string.Empty;
        public string marinestarFreq= string.Empty;
        public string marinestarBaud= string.Empty;

        public string internalRadioFreq     = string.Empty; 
        public string internalRadioSpacing  = string.Empty;  
        public string internalRadioCompat   = string.Empty;   
        public string terrastarSN           = string.Empty;

        public string terrastarAutoManual       = string.Empty; 
        public string terrastarManualChannel    = string.Empty; 

        public string atlasAutoManual   = string.Empty; 
        public string atlasFreq         = string.Empty; 
        public string atlasBaud         = string.Empty; 

        public string rtcmSteadyline        = string.Empty; 
        public string rtcmSteadylinePeriod  = string.Empty; 
        /// <summary>
        /// False until updateValues completes; resetToDefault clears it, so makeFrame returns 0
        /// after any reset.
        /// </summary>
        public bool updated;

        //frame
        byte id = 0x02;
        string softwareVersion  = string.Empty;
        string mySettings       = string.Empty;

        public RtcmData()
        {
            resetToDefault();
        }

        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
        }

        /// <summary>
        /// Returns every field to its starting state, including the range defaults; it runs from
        /// the constructor and at the start of each updateValues, so nothing from an earlier
        /// settings text survives.
        /// </summary>
        public void resetToDefault()
        {
            updated = false;
            rtcmSource_list.Clear();
            rtcmVersion_list.Clear();
            rtcmExtBaud_list.Clear();
            marinestarBaud_list.Clear();
            internalRadioSpacing_list.Clear();
            internalRadioCompat_list.Clear();
            terrastarAutoManual_list.Clear();
            terrastarManualChannel_list.Clear();
            atlasAutoManual_list.Clear();
            atlasBaud_list.Clear();
            rtcmSteadylineEn_list.Clear();

            marinestarFreq_low      = marinestarFreq_low_def;
            marinestarFreq_high     = marinestarFreq_high_def;
            marinestarFreq_inc      = marinestarFreq_inc_def;
            
            internalRadioFreq_low   = internalRadioFreq_low_def;
            internalRadioFreq_high  = internalRadioFreq_high_def;
            internalRadioFreq_inc   = internalRadioFreq_inc_def;

            atlasFreq_low           = atlasFreq_low_def;
            atlasFreq_high          = atlasFreq_high_def;
            atlasFreq_inc           = atlasFreq_inc_def;

            rtcmSteadylinePeriod_low     = rtcmSteadylinePeriod_low_def;
            rtcmSteadylinePeriod_high    = rtcmSteadylinePeriod_high_def;
            rtcmSteadylinePeriod_inc     = rtcmSteadylinePeriod_inc_def;

            rtcmSource = string.Empty;
            rtcmVersion = string.Empty;
            
            rtcmSourceOptions = string.Empty;
            rtcmVersionOptions = string.Empty;
            
            rtcmExtBaud = string.Empty;
            marinestarSN = string.Empty;
            marinestarFreq = string.Empty;
            marinestarBaud = string.Empty;
            internalRadioFreq = string.Empty;
            internalRadioSpacing = string.Empty;
            internalRadioCompat = string.Empty;
            terrastarSN = string.Empty;
            terrastarAutoManual = string.Empty;
            terrastarManualChannel = string.Empty;
            atlasAutoManual = string.Empty;
            atlasFreq = string.Empty;
            atlasBaud = string.Empty;
            rtcmSteadyline = string.Empty;
            rtcmSteadylinePeriod = string.Empty;


            // id goes back to 0x02, which selects the one-byte length form in makeFrame.
            id = 0x02;
            num_values = 0;

        }

        public bool updateValues(byte idd, string settings, List<string> err_msg)
        {                   
            resetToDefault();
            id = idd;
            bool err = false;

            mySettings = settings;
            err_msg.Clear();

            // Accepts LF or CRLF endings by splitting on '\n' and trimming '\r'.
            string[] lines = mySettings.Split('\n');
            for (int i=0; i < lines.Length; i++)
            {
                lines[i] = lines[i].TrimEnd('\r');

            }

            if ((lines.Length-1) > 0)
            {
                Parser.parsingStrList(lines[0], out rtcmSource, out rtcmSource_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("rtcmSource parsing error: {0}\n", lines[0]));
                }
                else
                {
                    err_msg.Add("");
                }
                // The count rises even when parsing reported an error, so getSize still emits the
                // field.
                num_values++;

            }

            if ((lines.Length-1) > 1)
            {
                Parser.parsingStrList(lines[1], out rtcmVersion, out rtcmVersion_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("rtcmVersion parsing error: {0}\n", lines[1]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 2)
            {
                // Kept verbatim, with no parsing and no err_msg entry.
                rtcmSourceOptions = lines[2];
                num_values++;
            }

            if ((lines.Length-1) > 3)
            {
                rtcmVersionOptions = lines[3];
                num_values++;
            }

            if ((lines.Length-1) > 4)
            {
                Parser.parsingStrList(lines[4], out rtcmExtBaud, out rtcmExtBaud_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("rtcmExtBaud parsing error: {0}\n", lines[4]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 5)
            {
                // The text is stored as read and adds no err_msg entry.
                marinestarSN = lines[5];
                num_values++;
            }

            if ((lines.Length-1) > 6)
            {
                // Fills the frequency text with its low, high and step values; the step constant
                // is passed to the parser along with them.
                Parser.parsingDoubleRange(lines[6], out marinestarFreq, out marinestarFreq_low, out marinestarFreq_high, out marinestarFreq_inc, marinestarFreq_inc_def, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("marinestarFreq parsing error: {0}\n", lines[6]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 7)
            {
                Parser.parsingStrList(lines[7], out marinestarBaud, out marinestarBaud_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("marinestarBaud parsing error: {0}\n", lines[7]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }
            
            if ((lines.Length-1) > 8)
            {
                // Same pattern for the internal radio range; the step constant passed here is the
                // one resetToDefault restores.
                Parser.parsingDoubleRange(lines[8], out internalRadioFreq, out internalRadioFreq_low, out internalRadioFreq_high, out internalRadioFreq_inc, internalRadioFreq_inc_def, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("internalRadioFreq parsing error: {0}\n", lines[8]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 9)
            {
                Parser.parsingStrList(lines[9], out internalRadioSpacing, out internalRadioSpacing_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("internalRadioSpacing parsing error: {0}\n", lines[9]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 10)
            {
                Parser.parsingStrList(lines[10], out internalRadioCompat, out internalRadioCompat_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("internalRadioCompat parsing error: {0}\n", lines[10]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 11)
            {
                terrastarSN = lines[11];
                num_values++;
            }

            if ((lines.Length-1) > 12)
            {
                Parser.parsingStrList(lines[12], out terrastarAutoManual, out terrastarAutoManual_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("terrastarAutoManual parsing error: {0}\n", lines[12]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 13)
            {
                Parser.parsingStrList(lines[13], out terrastarManualChannel, out terrastarManualChannel_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("terrastarManualChannel parsing error: {0}\n", lines[13]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 14)
            {
                Parser.parsingStrList(lines[14], out atlasAutoManual, out atlasAutoManual_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("atlasAutoManual parsing error: {0}\n", lines[14]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 15)
            {
                // Third range, using the atlas constants; a successful read here overwrites the
                // bounds that resetToDefault restored.
                Parser.parsingDoubleRange(lines[15], out atlasFreq, out atlasFreq_low, out atlasFreq_high, out atlasFreq_inc, atlasFreq_inc_def, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("atlasFreq parsing error: {0}\n", lines[15]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 16)
            {
                Parser.parsingStrList(lines[16], out atlasBaud, out atlasBaud_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("atlasBaud parsing error: {0}\n", lines[16]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;

            }

            if ((lines.Length-1) > 17)
            {
                // The option list for this line goes into rtcmSteadylineEn_list, whose name
                // differs from the field's.
                Parser.parsingStrList(lines[17], out rtcmSteadyline, out rtcmSteadylineEn_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("rtcmSteadyline parsing error: {0}\n", lines[17]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 18)
            {
                // The only integer range: fills the period text and its int bounds and step.
                Parser.parsingIntRange(lines[18], out rtcmSteadylinePeriod, out rtcmSteadylinePeriod_low, out rtcmSteadylinePeriod_high, out rtcmSteadylinePeriod_inc, rtcmSteadylinePeriod_inc_def, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("rtcmSteadylinePeriod parsing error: {0}\n", lines[18]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            // Always returns true; failures appear only as non-empty err_msg entries.
            updated = true;
            return true;
        }
       
        
        /// <summary>
        /// Rebuilds returnValue from the first num_values fields in settings order, each followed
        /// by CRLF, and returns the sum of the field lengths without the CRLFs. Slots 2 and 3
        /// always contribute the 4-character NONE, not the stored options.
        /// </summary>
        public int getSize(ref string returnValue)
        {
            returnValue = "";
            int returnSizeWithoutCrcAndStrings = 0;

            string NONE = "NONE";

            if (false == updated)
            {
                return 0;
            }
            if (num_values > 0)
            {
                returnSizeWithoutCrcAndStrings += rtcmSource.Length;
                returnValue += rtcmSource + "\r\n";
            }
            if (num_values > 1)
            {
                returnSizeWithoutCrcAndStrings += rtcmVersion.Length;
                returnValue += rtcmVersion + "\r\n";
            }
            // Example: rtcmSource "EXT", rtcmVersion "3" and num_values 4 return 3+1+4+4 = 12, and
            // returnValue is "EXT\r\n3\r\nNONE\r\nNONE\r\n", with 20 characters.
            if (num_values > 2)
            {
                returnSizeWithoutCrcAndStrings += NONE.Length;
                returnValue += NONE + "\r\n";
            }
            if (num_values > 3)
            {
                returnSizeWithoutCrcAndStrings += NONE.Length;
                returnValue += NONE + "\r\n";
            }
            if (num_values > 4)
            {
                returnSizeWithoutCrcAndStrings += rtcmExtBaud.Length;
                returnValue += rtcmExtBaud + "\r\n";
            }
            if (num_values > 5)
            {
                returnSizeWithoutCrcAndStrings += marinestarSN.Length;
                returnValue += marinestarSN + "\r\n";
            }
            if (num_values > 6)
            {
                returnSizeWithoutCrcAndStrings += marinestarFreq.Length;
                returnValue += marinestarFreq + "\r\n";
            }
            if (num_values > 7)
            {
                returnSizeWithoutCrcAndStrings += marinestarBaud.Length;
                returnValue += marinestarBaud.ToString() + "\r\n";
            }
            if (num_values > 8)
            {
                returnSizeWithoutCrcAndStrings += internalRadioFreq.Length;
                returnValue += internalRadioFreq + "\r\n";
            }
            if (num_values > 9)
            {
                returnSizeWithoutCrcAndStrings += internalRadioSpacing.Length;
                returnValue += internalRadioSpacing.ToString() + "\r\n";
            }
            if (num_values > 10)
            {
                returnSizeWithoutCrcAndStrings += internalRadioCompat.Length;
                returnValue += internalRadioCompat.ToString() + "\r\n";
            }
            if (num_values > 11)
            {
                returnSizeWithoutCrcAndStrings += terrastarSN.Length;
                returnValue += terrastarSN + "\r\n";
            }
            if (num_values > 12)
            {
                returnSizeWithoutCrcAndStrings += terrastarAutoManual.Length;
                returnValue += terrastarAutoManual.ToString() + "\r\n";
            }
            if (num_values > 13)
            {
                returnSizeWithoutCrcAndStrings += terrastarManualChannel.Length;
                returnValue += terrastarManualChannel + "\r\n";
            }
            if (num_values > 14)
            {
                returnSizeWithoutCrcAndStrings += atlasAutoManual.Length;
                returnValue += atlasAutoManual.ToString() + "\r\n";
            }
            if (num_values > 15)
            {
                returnSizeWithoutCrcAndStrings += atlasFreq.Length;
                returnValue += atlasFreq.ToString() + "\r\n";
            }
            if (num_values > 16)
            {
                returnSizeWithoutCrcAndStrings += atlasBaud.Length;
                returnValue += atlasBaud.ToString() + "\r\n";
            }
            if (num_values > 17)
            {
                returnSizeWithoutCrcAndStrings += rtcmSteadyline.Length;
                returnValue += rtcmSteadyline.ToString() + "\r\n";
            }

            if (num_values > 18)
            {
                returnSizeWithoutCrcAndStrings += rtcmSteadylinePeriod.Length;
                returnValue += rtcmSteadylinePeriod.ToString() + "\r\n";
            }

            // The payload length is returnValue.Length, because this sum leaves out two bytes per
            // field.
            return returnSizeWithoutCrcAndStrings;
        }
        /// <summary>
        /// Writes into the caller's array, which needs room for the payload plus 7 bytes, and
        /// returns the frame length. It returns 0 when not updated or when every emitted field is
        /// empty.
        /// </summary>
        public int makeFrame(ref byte[] dataToSend)
        {
            string config = "sds";
            int numTotalOfBytesInFrame;

            // getSize overwrites the "sds" initial text before it is used.
            if (getSize(ref config) < 1)
            {
                return 0;
            }
            // Id 0x82 gets a two-byte length, low byte first: a 260-character payload gives 265,
            // stored as 0x09 then 0x01.
            if (id == 0x82)
            {
                int withoutCrcSizeDiv16bits = config.Length + 5;
                var LSB = (byte)((withoutCrcSizeDiv16bits & 0xFF));
                var MSB = (byte)((withoutCrcSizeDiv16bits & 0xFF00) >> 8);
        
                dataToSend[1] = LSB;
                dataToSend[2] = MSB;
            }
            else
            {
                // Other ids keep one length byte, so the (byte) cast wraps values over 255, and
                // offset 2 holds the fixed 0x55.
                dataToSend[1] = (byte)(config.Length + 5);
                dataToSend[2] = 0x55;
            }
            // The header order is start byte, two length bytes, 0x87 and id, so the payload begins
            // at index 5.
            dataToSend[0] = Utility.FRAME_START;
            dataToSend[3] = 0x87;
            dataToSend[4] = id;
            int i;
            for (i = 0; i < config.Length; i++)
            {
                // Chars are cast to byte, keeping only their low 8 bits.
                dataToSend[5 + i] = (byte)(config.ToCharArray()[i]);
            }
            // The CRC call starts after the 0x7F start byte and passes the length minus one.
            // With a length of 25, that is offset 1 and count 24, which reaches the last payload
            // byte at index 24.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, config.Length + 4); //Calculo del CRC8
            dataToSend[5 + i + 1] = Utility.FRAME_END;

            // The 20-character payload from the getSize example gives a length field of 25 and a
            // 27-byte frame, with the CRC at index 25 and the end byte at 26.
            numTotalOfBytesInFrame = config.Length + 7;

            return numTotalOfBytesInFrame;

        }
    }
    #endregion
}
