/*
 * Tests MibenixDevice against a DeviceStandIn started on port 0, so the system picks a free port
 * that Start reports back. Connect keeps the board in a field so tests can set its inputs and read
 * its relays directly, and xUnit's Dispose stops it after each test.
 */
using MIBENIX.Connect.Models.Enums;
using MIBENIX.Connect.Stubs;
using Xunit;

namespace MIBENIX.Connect.Tests
{
    public class DeviceTests : IDisposable
    {
        DeviceStandIn board;

        /// <summary>
        /// The board always accepts admin:1234; the password argument only changes what the client
        /// sends, so any other value makes the board answer Failed Login.
        /// </summary>
        MibenixDevice Connect(int model = 20, string password = "1234")
        {
            board = new DeviceStandIn(0, "admin", "1234", model);
            var port = board.Start();
            return new MibenixDevice(new MibenixConfig { IP = "127.0.0.1", Port = port, Username = "admin", Password = password });
        }

        /// <summary>
        /// Null-conditional because the declared-type test never calls Connect and leaves board
        /// null.
        /// </summary>
        public void Dispose() => board?.Stop();

        [Fact]
        public void SendTextCommand_LogsInAndReturnsTheReply()
        {
            // A fresh board has every relay off, so the relay state reads 00h.
            Assert.Equal("00h", Connect().SendTextCommand("%RST"));
        }

        [Fact]
        public void GetDeviceInfo_ReadsTheInfoAndSetsSpecifications()
        {
            var device = Connect(21);
            var info = device.GetDeviceInfo();
            Assert.Equal("MIBENIX4320LWA", info.Device);
            Assert.Equal(4, info.TotalOfRelay);
            // Model code 21 makes the board report MIBENIX4320LWA with four relays, and reading
            // the info also sets the device's Specifications to the matching static entry.
            Assert.Equal(MibenixDevice.MIBENIX4320LWA, device.Specifications);
        }

        [Fact]
        public void DeclaredDeviceType_GivesSpecificationsWithoutAsking()
        {
            var device = new MibenixDevice(new MibenixConfig { DeviceType = DeviceType.MIBENIX2000LW });
            Assert.Equal("MIBENIX2000LW", device.Specifications.Device);
            Assert.Null(new MibenixDevice(new MibenixConfig { DeviceType = DeviceType.Auto }).Specifications.Device);
        }

        [Fact]
        public void RelayOnAndOff_SwitchTheRelay()
        {
            var device = Connect();
            device.RelayOn(2);
            // Relay 2 is bit 2 of the byte: 1 << 2 = 0x04.
            Assert.Equal(0x04, board.Relays);
            device.RelayOff(2);
            Assert.Equal(0x00, board.Relays);
        }

        [Fact]
        public void RelayContact_ClosesTheRelayForTheDelay()
        {
            var device = Connect();
            device.RelayContact(1);
            // With no delay the board sets and clears the relay at once, so it reads off, yet its
            // trigger count for relay 1 still rises to 1.
            Assert.Equal(0x00, board.Relays);
            Assert.Equal(1UL, device.GetDeviceInfo().TotalOfRelaysTrig[1]);
            device.RelayContact(3, 1000);
            Assert.Equal(0x08, board.Relays);
            // Relay 3's bit 0x08 stays set for the 1000 delay; sleeping 1500 lets the board's
            // timer clear it.
            Thread.Sleep(1500);
            Assert.Equal(0x00, board.Relays);
        }

        [Fact]
        public void GetRelaysValues_ReadsTheRelays()
        {
            var device = Connect();
            board.Relays = 0x09;
            byte relays = 0;
            // The relay byte can come through a callback or as a return value; 0x09 sets bits 0
            // and 3, so relay 3 reads on and relay 1 off.
            device.GetRelaysValues(r => relays = r);
            Assert.Equal(0x09, relays);
            Assert.Equal(0x09, device.GetRelaysValues());
            Assert.True(device.GetRelayValue(3));
            Assert.False(device.GetRelayValue(1));
        }

        [Fact]
        public void GetSwInputsValues_ReadsTheSwitchInputs()
        {
            var device = Connect();
            board.SwInputs = 0x05;
            // 0x05 sets bits 0 and 2.
            Assert.Equal(0x05, device.GetSwInputsValues());
            Assert.True(device.GetSwInputValue(2));
            Assert.False(device.GetSwInputValue(1));
        }

        [Fact]
        public void GetHvInputsValues_ReadsTheHighVoltageInputs()
        {
            var device = Connect();
            board.HvInputs = 0x02;
            Assert.Equal(0x02, device.GetHvInputsValues());
            Assert.True(device.GetHvInputValue(1));
            Assert.False(device.GetHvInputValue(0));
        }

        [Fact]
        public void GetAdcInputsValues_ReadsTheAdcInputs()
        {
            var device = Connect();
            board.AdcInputs = 0x01;
            Assert.Equal(0x01, device.GetAdcInputsValues());
            Assert.True(device.GetAdcInputValue(0));
            Assert.False(device.GetAdcInputValue(1));
        }

        [Fact]
        public void WrongPassword_ReturnsTheRefusalAndStateReadsThrow()
        {
            var device = Connect(password: "wrong");
            Assert.Equal("Failed Login", device.SendTextCommand("%RST"));
            // A refused login comes back as plain text from SendTextCommand, but typed reads throw
            // an Exception whose message starts with Invalid Response!
            var error = Assert.Throws<Exception>(() => device.GetRelaysValues());
            Assert.StartsWith("Invalid Response!", error.Message);
        }

        [Fact]
        public void NoDeviceListening_GivesNullAndAnEmptyInfo()
        {
            var device = Connect();
            board.Stop();
            // With the listener stopped, the text command gives null and the info dictionary is
            // empty rather than throwing, while typed reads still throw.
            Assert.Null(device.SendTextCommand("%RST"));
            Assert.Empty(device.GetDeviceInfoAsDictionary());
            Assert.StartsWith("Invalid Response!", Assert.Throws<Exception>(() => device.GetRelaysValues()).Message);
        }
    }
}
