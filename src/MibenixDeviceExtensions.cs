/*
 * Defines the model specification struct and the device operations built on SendTextCommand. Each
 * operation sends one percent-prefixed command on its own connection. The read operations expect a
 * hex byte ending in 'h': they return it as a byte, or expand it to per-bit booleans through
 * ToByte and ToBoolArray. GetDeviceInfo parses the %DVC JSON into DeviceInfo and also sets the
 * device's Specifications by matching DeviceCode. The write operations return the device so that
 * calls can be chained.
 */
using MIBENIX.Connect.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;

namespace MIBENIX.Connect
{
    /// <summary>
    /// As a struct it is copied when assigned, so changing a device's Specifications does not alter
    /// the shared model fields.
    /// </summary>
    public struct MibenixDeviceSpecifications
    {
        public string Device;
        public int DeviceCode;
        public int TotalOfRelay;
        public int TotalOfSwitchInputs;
        public int TotalOfHighVoltageInputs;
        public int TotalOfAdcInputs;
        public bool SupportLanEthernet;
        public bool SupportAskRemote;
        public string Description;
    }
    public static class MibenixDeviceExtensions
    {
        public static DeviceInfo GetDeviceInfo(this MibenixDevice device)
        {
            var response = device.SendTextCommand("%DVC");            
            // Any exception while parsing or matching makes this return null instead of throwing,
            // including one caused by a null or empty reply.
            try
            {
                var info = JsonConvert.DeserializeObject<DeviceInfo>(response);
                // Reassigning the parameter has no effect for the caller; the call is made so that
                // device.Specifications gets set.
                device = device.InitialSpecifications(info);
                return info;
            }
            catch (Exception) { }
            return null;
        }

        public static MibenixDevice InitialSpecifications(this MibenixDevice device, DeviceInfo info) {
            // Collects every public static field of the specification type on the device's runtime
            // type, which are the model fields of MibenixDevice.
            var deviceSpecifications = device.GetType().GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(p => p.FieldType.Equals(typeof(MibenixDeviceSpecifications))).ToList();
            deviceSpecifications.ForEach(p => {                
                var fieldValue = (MibenixDeviceSpecifications)p.GetValue(device);
                // Every field whose code matches is assigned, so with duplicate codes the last one
                // enumerated wins. With no match, Specifications keeps its previous value.
                if (fieldValue.DeviceCode == info.DeviceCode)
                {
                    device.Specifications = fieldValue;
                }
            });
            return device;
        }

        public static Dictionary<string, string> GetDeviceInfoAsDictionary(this MibenixDevice device) {
            // This does not throw for an unreachable device: GetDeviceInfo returns null, and
            // ConvertToDictionary maps null to an empty dictionary.
            return device.GetDeviceInfo().ConvertToDictionary();
        }
        
        public static Dictionary<string, string> ConvertToDictionary(this DeviceInfo info)
        {
            if (info == null) { return new Dictionary<string, string>(); }
            var result = new Dictionary<string, string>();
            info.GetType().GetProperties().ToList().ForEach(p => {
                var displayName = p.Name;
                // SingleOrDefault throws if a property carries more than one DisplayAttribute.
                // Without one, the property name becomes the key.
                var attribute = p.GetCustomAttributes(true).SingleOrDefault(a => a.GetType() == typeof(DisplayAttribute));
                if(attribute != null)
                {
                    displayName = ((DisplayAttribute)attribute).Name;
                }
                if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = p.GetValue(info);
                    if (list != null)
                    {
                        // The dynamic call reaches the list's own ToArray, so string.Join joins
                        // the typed elements, for example 2 and 5 into "2,5".
                        result.Add(displayName, string.Join(",", ((dynamic)list).ToArray()));
                    }
                }
                else {
                    var val = p.GetValue(info);
                    if(val != null)
                    {
                        result.Add(displayName, val.ToString());
                    }                    
                }
            });
            return result;
        }
        public static MibenixDevice RelayContact(this MibenixDevice device, int relayCode, int delay = 0)
        {
            // A positive delay is appended after a colon: relay 1 with delay 500 sends
            // "%RCT1:500", while a zero or negative delay sends "%RCT1".
            var command = $"%RCT{ relayCode }";
            if (delay > 0) { command += $":{ delay }"; }
            // The reply is not checked; the device is returned so that calls can be chained.
            device.SendTextCommand(command);
            return device;
        }
        public static MibenixDevice RelayOn(this MibenixDevice device, int relayCode)
        {
            device.SendTextCommand($"%RON{relayCode}");
            return device;
        }
        public static MibenixDevice RelayOff(this MibenixDevice device, int relayCode)
        {
            device.SendTextCommand($"%ROF{relayCode}");
            return device;
        }
        public static byte GetRelaysValues(this MibenixDevice device) {
            var response = device.SendTextCommand("%RST");
            // A reply such as "0Ah" becomes 10. A null reply from a connection failure, or a reply
            // without the trailing 'h', throws with the raw reply in the message.
            if (response != null && response.EndsWith("h"))
            {
                return response.ToByte();
            }
            throw new Exception($"Invalid Response!\r\nResponse must be ends with 'h'.\r\n{response}");
        }
        public static MibenixDevice GetRelaysValues(this MibenixDevice device, Action<byte> callback)
        {
            callback(device.GetRelaysValues());
            return device;
        }
        public static bool GetRelayValue(this MibenixDevice device, int relayCode) {
            // Reads bit relayCode, counting from the least significant bit: with "0Ah" (00001010),
            // codes 1 and 3 give true. A code outside 0–7 throws IndexOutOfRangeException.
            return device.GetRelaysValues().ToBoolArray()[relayCode];
        }

        /// <summary>
        /// Get the digital switch inputs' values
        /// </summary>
        public static byte GetSwInputsValues(this MibenixDevice device)
        {
            var response = device.SendTextCommand("%ISW");
            if (response != null && response.EndsWith("h"))
            {
                return response.ToByte();
            }
            throw new Exception($"Invalid Response!\r\nResponse must be ends with 'h'.\r\n{response}");
        }

        /// <summary>
        /// Get the digital switch input's value
        /// </summary>
        /// <param name="inputCode">Switch input number</param>
        public static bool GetSwInputValue(this MibenixDevice device, int inputCode)
        {
            // Each single-input read fetches the whole byte again with a new command and
            // connection.
            return device.GetSwInputsValues().ToBoolArray()[inputCode];
        }

        /// <summary>
        /// Get the high voltage inputs' values
        /// </summary>
        public static byte GetHvInputsValues(this MibenixDevice device)
        {
            var response = device.SendTextCommand("%IHV");
            if (response != null && response.EndsWith("h"))
            {
                return response.ToByte();
            }
            throw new Exception($"Invalid Response!\r\nResponse must be ends with 'h'.\r\n{response}");
        }
        public static bool GetHvInputValue(this MibenixDevice device, int inputCode)
        {
            return device.GetHvInputsValues().ToBoolArray()[inputCode];
        }

        /// <summary>
        /// Get the analog inputs' values
        /// </summary>
        public static byte GetAdcInputsValues(this MibenixDevice device)
        {
            var response = device.SendTextCommand("%IAD");
            if (response != null && response.EndsWith("h"))
            {
                return response.ToByte();
            }
            throw new Exception($"Invalid Response!\r\nResponse must be ends with 'h'.\r\n{response}");
        }
        public static bool GetAdcInputValue(this MibenixDevice device, int inputCode)
        {
            return device.GetAdcInputsValues().ToBoolArray()[inputCode];
        }
    }
}
