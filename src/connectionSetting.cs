/*
 * Holds the network IP and port. The constructor loads them from the application's user settings,
 * and connectionSaveSettings writes them back and saves. Exceptions in either step are swallowed,
 * so a failed load leaves the fields at null and 0 and a failed save leaves the stored settings
 * unchanged.
 */
using System;
namespace QUALABEX
{
    public class connectionSetting
    {
        public String networkIP;
        public int networkPort;
        public connectionSetting()
        {
            try
            {
                networkIP = QUALABEX.Properties.Settings.Default.networkIP;
                networkPort = QUALABEX.Properties.Settings.Default.networkPort;
            }
            catch (Exception) { }
        }

        public void connectionSaveSettings()
        {
            try
            {
                QUALABEX.Properties.Settings.Default.networkIP = networkIP;
                QUALABEX.Properties.Settings.Default.networkPort = networkPort;
                QUALABEX.Properties.Settings.Default.Save();
            }
            catch (Exception) { }
        }

    }
}
