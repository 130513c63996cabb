// A stand-in for the relay board, which these machines lack: it listens on 127.0.0.1 and speaks the
// board's protocol as the library writes and reads it (shared/DEVICE.md), with its relays and inputs in memory.
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace MIBENIX.Connect.Stubs
{
    public class DeviceStandIn
    {
        public byte Relays, SwInputs, HvInputs, AdcInputs;
        readonly TcpListener listener;
        readonly string login;
        readonly MibenixDeviceSpecifications model;
        readonly ulong[] relaysTrig;

        public DeviceStandIn(int port, string username, string password, int modelCode = 20)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            login = $"{username}:{password}";
            model = new MibenixDevice().InitialSpecifications(new DeviceInfo { DeviceCode = modelCode }).Specifications;
            relaysTrig = new ulong[model.TotalOfRelay];
        }

        /// <summary>
        /// Starts serving in the background and returns the port it listens on
        /// </summary>
        public int Start()
        {
            listener.Start();
            Task.Run(Serve);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop() => listener.Stop();

        void Serve()
        {
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    string request;
                    while ((request = stream.ReadString()) != "")
                    {
                        if (request != login) { stream.WriteString("Failed Login"); continue; }
                        stream.WriteString("Successful Login");
                        var command = stream.ReadString();
                        Console.WriteLine(command);
                        stream.WriteString(Answer(command));
                        break;
                    }
                }
            }
        }

        string Answer(string command)
        {
            lock (this)
            {
                switch (command)
                {
                    case "%DVC": return JsonConvert.SerializeObject(Info());
                    case "%RST": return $"{Relays:X2}h";
                    case "%ISW": return $"{SwInputs:X2}h";
                    case "%IHV": return $"{HvInputs:X2}h";
                    case "%IAD": return $"{AdcInputs:X2}h";
                }
                var match = Regex.Match(command, @"^%(RON|ROF|RCT)(\d{1,3})(?::(\d{1,9}))?$");
                if (!match.Success || match.Groups[3].Success && match.Groups[1].Value != "RCT")
                {
                    return $"Unknown command: {command}";
                }
                var relay = int.Parse(match.Groups[2].Value);
                if (relay >= model.TotalOfRelay) { return $"No relay {relay} on {model.Device}"; }
                var bit = (byte)(1 << relay);
                if (match.Groups[1].Value == "ROF") { Relays &= (byte)~bit; return "OK"; }
                Relays |= bit;
                relaysTrig[relay]++;
                if (match.Groups[1].Value == "RCT")
                {
                    var delay = match.Groups[3].Success ? int.Parse(match.Groups[3].Value) : 0;
                    if (delay == 0) { Relays &= (byte)~bit; }
                    else { Task.Delay(delay).ContinueWith(_ => { lock (this) { Relays &= (byte)~bit; } }); }
                }
                return "OK";
            }
        }

        DeviceInfo Info()
        {
            return new DeviceInfo
            {
                Device = model.Device,
                DeviceCode = model.DeviceCode,
                TotalOfRelay = model.TotalOfRelay,
                TotalOfSwitchInputs = model.TotalOfSwitchInputs,
                TotalOfHighVoltageInputs = model.TotalOfHighVoltageInputs,
                TotalOfAdcInputs = model.TotalOfAdcInputs,
                SupportLanEthernet = model.SupportLanEthernet,
                SupportAskRemote = model.SupportAskRemote,
                RelayPins = Enumerable.Range(0, model.TotalOfRelay).ToList(),
                SwitchInputPins = Enumerable.Range(0, model.TotalOfSwitchInputs).ToList(),
                HighVoltageInputPins = Enumerable.Range(0, model.TotalOfHighVoltageInputs).ToList(),
                AdcInputPins = Enumerable.Range(0, model.TotalOfAdcInputs).ToList(),
                TotalOfRunDevice = 1,
                TotalOfRelaysTrig = relaysTrig.ToList(),
            };
        }

        static void Main(string[] args)
        {
            var options = new Dictionary<string, string> { ["--model"] = "20", ["--sw"] = "00", ["--hv"] = "00", ["--adc"] = "00" };
            for (var i = 0; i + 1 < args.Length; i += 2) { options[args[i]] = args[i + 1]; }
            var device = new DeviceStandIn(int.Parse(options["--port"]), options["--username"], options["--password"], int.Parse(options["--model"]))
            {
                SwInputs = options["--sw"].ToByte(),
                HvInputs = options["--hv"].ToByte(),
                AdcInputs = options["--adc"].ToByte(),
            };
            var port = device.Start();
            Console.WriteLine($"Relay board stand-in ({device.model.Device}) listening on 127.0.0.1:{port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
