/*
 * Checks that a DeviceInfo read from the board's JSON keys becomes a dictionary keyed by display
 * names, with values as text and lists joined by commas.
 */
using Newtonsoft.Json;
using Xunit;

namespace MIBENIX.Connect.Tests
{
    public class DeviceInfoTests
    {
        [Fact]
        public void ConvertToDictionary_UsesDisplayNamesAndJoinsLists()
        {
            var info = JsonConvert.DeserializeObject<DeviceInfo>(
                "{\"device\":\"MIBENIX04-Wave\",\"device_code\":20,\"lan\":true,\"rel_pins\":[5,6,7,8],\"ron.cnt\":[3,0,1,0]}");

            var result = info.ConvertToDictionary();

            Assert.Equal("MIBENIX04-Wave", result["Device"]);
            Assert.Equal("20", result["Device Code"]);
            Assert.Equal("True", result["Support Lan Ethernet"]);
            Assert.Equal("5,6,7,8", result["Relay Pins"]);
            Assert.Equal("3,0,1,0", result["Total of Relays Trig"]);
            // Properties absent from the JSON leave no key, and even a null DeviceInfo gives an
            // empty dictionary.
            Assert.False(result.ContainsKey("Client"));
            Assert.False(result.ContainsKey("Switch Input Pins"));
            Assert.Empty(((DeviceInfo)null).ConvertToDictionary());
        }
    }
}
