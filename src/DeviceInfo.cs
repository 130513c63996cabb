/*
 * Holds the JSON reply to the %DVC command. Each JsonProperty names the exact key read from the
 * device, and each Display name becomes the key when ConvertToDictionary flattens the object into
 * strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MIBENIX.Connect
{
    public class DeviceInfo
    {
        [JsonProperty("device"), Display(Name = "Device")]
        public string Device { get; set; }
        /// <summary>
        /// GetDeviceInfo passes this code to InitialSpecifications, which compares it with the
        /// DeviceCode of each built-in model to pick Specifications.
        /// </summary>
        [JsonProperty("device_code"), Display(Name = "Device Code")]
        public int DeviceCode { get; set; }
        [JsonProperty("client"), Display(Name = "Client")]
        public string Client { get; set; }
        [JsonProperty("website"), Display(Name = "Website")]
        public string Website { get; set; }
        /// <summary>
        /// Keys such as "dvr.bd" are matched as whole property names, dot included, not as a nested
        /// path.
        /// </summary>
        [JsonProperty("dvr.bd"), Display(Name = "Driver Build Date")]
        public string DriverBuildDate { get; set; }
        [JsonProperty("dvr.bv"), Display(Name = "Driver Build Version")]
        public string DriverBuildVersion { get; set; }
        /// <summary>
        /// Ints and bools are value types, so ConvertToDictionary always emits them, as 0 or False
        /// when the key was absent.
        /// </summary>
        [JsonProperty("rel"), Display(Name = "Total of Relay")]
        public int TotalOfRelay { get; set; }
        [JsonProperty("swi"), Display(Name = "Total of Switch Inputs")]
        public int TotalOfSwitchInputs { get; set; }
        [JsonProperty("hvi"), Display(Name = "Total Of High Voltage Inputs")]
        public int TotalOfHighVoltageInputs { get; set; }
        [JsonProperty("adc"), Display(Name = "Total of ADC Inputs")]
        public int TotalOfAdcInputs { get; set; }
        [JsonProperty("lan"), Display(Name = "Support Lan Ethernet")]
        public bool SupportLanEthernet { get; set; }
        [JsonProperty("ask"), Display(Name = "Support Ask Remote")]
        public bool SupportAskRemote { get; set; }
        [JsonProperty("dfu"), Display(Name = "DFU Mode")]
        public bool DfuMode { get; set; }
        /// <summary>
        /// ConvertToDictionary joins list properties with commas, so pins 2 and 5 become "2,5". A
        /// list that is missing from the JSON stays null and is left out of the dictionary.
        /// </summary>
        [JsonProperty("rel_pins"), Display(Name = "Relay Pins")]
        public List<int> RelayPins { get; set; }
        [JsonProperty("swi_pins"), Display(Name = "Switch Input Pins")]
        public List<int> SwitchInputPins { get; set; }
        [JsonProperty("hvi_pins"), Display(Name = "High Voltage Input Pins")]
        public List<int> HighVoltageInputPins { get; set; }
        [JsonProperty("adc_pins"), Display(Name = "ADC Input Pins")]
        public List<int> AdcInputPins { get; set; }

        /// <summary>
        /// These counters are read as unsigned 64-bit values. ron.cnt holds a list of them, which
        /// flattens to one comma-separated string.
        /// </summary>
        [JsonProperty("run.cnt"), Display(Name = "Total of Run Device")]
        public ulong TotalOfRunDevice { get; set; }
        [JsonProperty("ron.cnt"), Display(Name = "Total of Relays Trig")]
        public List<ulong> TotalOfRelaysTrig { get; set; }
    }
}
