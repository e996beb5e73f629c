/*
 * Saves a network address through one connectionSetting and reads it back through a second, then
 * saves the old values again.
 */
using QUALABEX.Properties;
using Xunit;

namespace QUALABEX.Tests
{
    [Collection("Program")]
    public class SettingsTests
    {
        [Fact]
        public void SavedAddressIsReadBackByANewConnectionSetting()
        {
            // Its starting values are what the settings held before the test.
            var saved = new connectionSetting();
            string ip = saved.networkIP;
            int port = saved.networkPort;
            try
            {
                saved.networkIP = "10.20.30.40";
                saved.networkPort = 6123;
                saved.connectionSaveSettings();
                // Drop what this process holds, so the values come from the saved file.
                Settings.Default.Reload();

                var read = new connectionSetting();
                Assert.Equal("10.20.30.40", read.networkIP);
                Assert.Equal(6123, read.networkPort);
            }
            finally
            {
                saved.networkIP = ip;
                saved.networkPort = port;
                // Saved again so the stored settings hold the values they had before the test.
                saved.connectionSaveSettings();
            }
        }
    }
}
