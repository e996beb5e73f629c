/*
 * Parses a multi-line settings text into seven string fields with their option lists, then turns
 * those fields back into a framed byte message. updateValues resets everything, splits the text on
 * newlines and fills the fields in a fixed line order. It counts the lines read in num_values and
 * collects one error string per list-parsed line. getSize joins the first num_values fields with
 * CRLF, and makeFrame wraps that text with a start byte, a length, 0x87, the id, a CRC and an end
 * byte. Until updateValues has run, updated is false and makeFrame returns 0.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace QUALABEX
{
    #region RTOUTDATA
    public class RTOutData
    {

        /// <summary>
        /// Number of settings lines read by the last updateValues, from 0 to 7; getSize emits
        /// exactly this many leading fields in the same fixed order.
        /// </summary>
        private int num_values;
        public List<string> realTimeFormat_list         = new List<string>();
        public List<string> serialBaud_list             = new List<string>();
        public List<string> blueTooth_list              = new List<string>();
        public List<string> posTimePrefix_list          = new List<string>();
        public List<string> ethernet_list               = new List<string>();
        public string serialBaud                        = string.Empty;
        public string blueTooth                         = string.Empty; 
        public string ethernet                          = string.Empty;
        public string ethernetIP                        = string.Empty;
        public string ethernetPort                      = string.Empty;
        public string realTimeFormat                    = string.Empty;
        public string posTimePrefix                     = string.Empty;
        /// <summary>
        /// The true initializer is overwritten at once, because the constructor calls
        /// resetToDefault, which sets it false; only updateValues sets it true again.
        /// </summary>
        public bool updated                             = true;


        //frame
        byte id = 0x62;
        string softwareVersion = string.Empty;
        string mySettings = string.Empty;

        public RTOutData()
        {
            resetToDefault();
        }

        public void setVersion(string s_ver)
        {
            softwareVersion = s_ver;
        }
        public void resetToDefault()
        {
            updated = false;
            realTimeFormat_list.Clear();
            serialBaud_list.Clear();
            blueTooth_list.Clear();
            posTimePrefix_list.Clear();
            ethernet_list.Clear();
            serialBaud = string.Empty;
            blueTooth = string.Empty;
            ethernet = string.Empty;
            ethernetIP = string.Empty;
            ethernetPort = string.Empty;
            realTimeFormat = string.Empty;
            posTimePrefix = string.Empty;

            id = 0x62;
            num_values = 0;
        }
        public bool updateValues(byte idd, string settings, List<string> err_msg)
        {
            resetToDefault();
            id = idd;
            bool err = false;

            mySettings = settings;
            err_msg.Clear();

            // Splitting on '\n' and trimming '\r' accepts both LF and CRLF line endings.
            string[] lines = mySettings.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = lines[i].TrimEnd('\r');

            }

            // Line k is read only when another split element follows it, so text after the last
            // newline is never parsed: "A\r\nB\r\n" splits into three elements, fills serialBaud
            // and blueTooth only, and leaves num_values at 2.
            if ((lines.Length-1) > 0)
            {
                Parser.parsingStrList(lines[0], out serialBaud, out serialBaud_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("serialBaud parsing error: {0}\n", lines[0]));
                }
                else
                {
                    err_msg.Add("");
                }
                // The count rises even when parsing reported an error, so getSize still emits this
                // field.
                num_values++;
            }

            if ((lines.Length-1) > 1)
            {
                Parser.parsingStrList(lines[1], out blueTooth, out blueTooth_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("blueTooth parsing error: {0}\n", lines[1]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 2)
            {
                Parser.parsingStrList(lines[2], out ethernet, out ethernet_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("ethernet parsing error: {0}\n", lines[2]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 3)
            {
                Parser.parsingStrList(lines[3], out ethernetIP);
                num_values++;
            }

            if ((lines.Length-1) > 4)
            {
                Parser.parsingStrList(lines[4], out ethernetPort);
                num_values++;
            }

            if ((lines.Length-1) > 5)
            {
                Parser.parsingStrList(lines[5], out realTimeFormat, out realTimeFormat_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("realTimeFormat parsing error: {0}\n", lines[5]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            if ((lines.Length-1) > 6)
            {
                Parser.parsingStrList(lines[6], out posTimePrefix, out posTimePrefix_list, null, ref err);
                if (err)
                {
                    err_msg.Add(string.Format("posTimePrefix parsing error: {0}\n", lines[6]));
                }
                else
                {
                    err_msg.Add("");
                }
                num_values++;
            }

            // The result is always true; parse failures show only as non-empty err_msg entries.
            updated = true;
            return true;
        }
        /// <summary>
        /// Rebuilds returnValue from the first num_values fields, each followed by CRLF, and
        /// returns only the sum of the field lengths. With serialBaud "115200", blueTooth "ON" and
        /// num_values 2, it returns 8, while returnValue is "115200\r\nON\r\n" with 12 characters;
        /// makeFrame sends the longer string.
        /// </summary>
        public int getSize(ref string returnValue)
        {
            returnValue = "";
            int returnSizeWithoutCrcAndStrings = 0;

            if (false == updated)
            {
                return 0;
            }

            if (num_values > 0)
            {
                returnSizeWithoutCrcAndStrings += serialBaud.Length;
                returnValue += serialBaud + "\r\n";
            }
            if (num_values > 1)
            {
                returnSizeWithoutCrcAndStrings += blueTooth.Length;
                returnValue += blueTooth + "\r\n";
            }
            if (num_values > 2)
            {
                returnSizeWithoutCrcAndStrings += ethernet.Length;
                returnValue += ethernet + "\r\n";
            }
            if (num_values > 3)
            {
                returnSizeWithoutCrcAndStrings += ethernetIP.Length;
                returnValue += ethernetIP + "\r\n";
            }
            if (num_values > 4)
            {
                returnSizeWithoutCrcAndStrings += ethernetPort.Length;
                returnValue += ethernetPort + "\r\n";
            }
            if (num_values > 5)
            {
                returnSizeWithoutCrcAndStrings += realTimeFormat.Length;
                returnValue += realTimeFormat + "\r\n";
            }
            if (num_values > 6)
            {
                returnSizeWithoutCrcAndStrings += posTimePrefix.Length;
                returnValue += posTimePrefix + "\r\n";
            }

            return returnSizeWithoutCrcAndStrings;
        }
        /// <summary>
        /// Writes into the caller's array, which must hold the payload length plus 7 bytes, and
        /// returns the frame length, or 0 when there is nothing to send.
        /// </summary>
        public int makeFrame(ref byte[] dataToSend)
        {
            string config = "sds";
            int numTotalOfBytesInFrame;

            // getSize always replaces the "sds" text. A zero sum also covers every emitted field
            // being empty, so a payload made only of CRLFs is not sent.
            if (getSize(ref config) < 1)
            {
                return 0;
            }

            // With id 0xE2, which is the default 0x62 with bit 7 set, the length takes two bytes,
            // low byte first: a 300-character payload gives 305, stored as 0x31 then 0x01.
            if (id == 0xE2)
            {
                int withoutCrcSizeDiv16bits = config.Length + 5;
                var LSB = (byte)((withoutCrcSizeDiv16bits & 0xFF));
                var MSB = (byte)((withoutCrcSizeDiv16bits & 0xFF00) >> 8);

                dataToSend[1] = LSB;
                dataToSend[2] = MSB;
            }
            else
            {
                // Other ids keep one length byte, so the (byte) cast drops the bits above 8, and
                // offset 2 holds the fixed 0x55.
                dataToSend[1] = (byte)(config.Length + 5);
                dataToSend[2] = 0x55;
            }
            dataToSend[0] = Utility.FRAME_START;
            dataToSend[3] = 0x87;
            dataToSend[4] = id;


            int i;
            for (i = 0; i < config.Length; i++)
            {
                // Each char is cast to byte, which keeps only its low 8 bits.
                dataToSend[5 + i] = (byte)(config.ToCharArray()[i]);
            }

            // The CRC is taken from offset 1 using the length minus one as the count. For a
            // 10-character payload, the length is 15 and the count is 14, ending at the last
            // payload byte.
            dataToSend[5 + i] = Utility.calculateCRC(dataToSend, 1, config.Length + 4); //Calculo del CRC8
            dataToSend[5 + i + 1] = Utility.FRAME_END;

            // Seven framing bytes surround the payload: start, two length bytes, 0x87, id, CRC and
            // end; a 10-character payload gives 17.
            numTotalOfBytesInFrame = config.Length + 7;

            return numTotalOfBytesInFrame;

        }
    }
    #endregion
}
