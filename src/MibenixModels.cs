/*
 * Built-in specifications for the supported models, exposed through copies in MibenixDevice's
 * static fields and chosen by DeviceCode. Each code equals a DeviceType value, so a configured
 * type and a code reported by %DVC resolve to the same entry.
 */
namespace MIBENIX.Connect
{
    internal static class MibenixModels
    {
        /// <summary>
        /// Codes 10 and 11 describe two-relay models with no inputs.
        /// </summary>
        public static MibenixDeviceSpecifications MIBENIX02Wave = new MibenixDeviceSpecifications { 
            Device = "MIBENIX02-Wave",
            DeviceCode = 10,
            TotalOfRelay = 2,
            TotalOfSwitchInputs = 0,
            TotalOfHighVoltageInputs = 0,
            TotalOfAdcInputs = 0,
            SupportLanEthernet = true,
            SupportAskRemote = false,
        };
        public static MibenixDeviceSpecifications MIBENIX2000LW = new MibenixDeviceSpecifications {
            Device = "MIBENIX2000LW",
            DeviceCode = 11,
            TotalOfRelay = 2,
            TotalOfSwitchInputs = 0,
            TotalOfHighVoltageInputs = 0,
            TotalOfAdcInputs = 0,
            SupportLanEthernet = true,
            SupportAskRemote = false,
        };
        /// <summary>
        /// Codes 20 and 21 describe models with four relays, three switch inputs, two high-voltage
        /// inputs, and Ask remote support.
        /// </summary>
        public static MibenixDeviceSpecifications MIBENIX04Wave = new MibenixDeviceSpecifications {
            Device = "MIBENIX04-Wave",
            DeviceCode = 20,
            TotalOfRelay = 4,
            TotalOfSwitchInputs = 3,
            TotalOfHighVoltageInputs = 2,
            TotalOfAdcInputs = 0,
            SupportLanEthernet = true,
            SupportAskRemote = true,
        };
        public static MibenixDeviceSpecifications MIBENIX4320LWA = new MibenixDeviceSpecifications {
            Device = "MIBENIX4320LWA",
            DeviceCode = 21,
            TotalOfRelay = 4,
            TotalOfSwitchInputs = 3,
            TotalOfHighVoltageInputs = 2,
            TotalOfAdcInputs = 0,
            SupportLanEthernet = true,
            SupportAskRemote = true,
        };
    }
}
