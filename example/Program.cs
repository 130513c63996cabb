/*
 * Drives a relay board from the command line: it builds a device from the IP, port, username and
 * password arguments, prints the board's info and model, switches relay 0 and pulses relay 1, then
 * prints the relay and input bytes.
 */
using System;
using MIBENIX.Connect;

// Usage: dotnet run --project example -- IP PORT USERNAME PASSWORD
var device = new MibenixDevice(new MibenixConfig { IP = args[0], Port = int.Parse(args[1]), Username = args[2], Password = args[3] });

foreach (var entry in device.GetDeviceInfoAsDictionary())
{
    Console.WriteLine($"{entry.Key}: {entry.Value}");
}
Console.WriteLine($"Model: {device.Specifications.Device}");

device.RelayOn(0);
Console.WriteLine($"Relays after RelayOn(0): {Bits(device.GetRelaysValues())}; relay 0 on: {device.GetRelayValue(0)}");
device.RelayContact(1, 1000);
device.RelayOff(0);
Console.WriteLine($"Relays after RelayContact(1, 1000) and RelayOff(0): {Bits(device.GetRelaysValues())}");

Console.WriteLine($"Switch inputs: {Bits(device.GetSwInputsValues())}");
Console.WriteLine($"High voltage inputs: {Bits(device.GetHvInputsValues())}");
Console.WriteLine($"ADC inputs: {Bits(device.GetAdcInputsValues())}");

// Formats the byte as two uppercase hex digits, so 9 gives 09h, followed by the values ToBoolArray
// gives for it, joined by spaces.
static string Bits(byte value) => $"{value:X2}h, bits 0-7: {string.Join(" ", value.ToBoolArray())}";
