/*
 * Represents one networked device: it holds the connection config and the resolved model
 * specifications, and sends each text command over a new TCP connection. Constructing it with a
 * concrete DeviceType picks the specifications at once. With Auto they stay at their default value
 * until GetDeviceInfo queries the device.
 */
using MIBENIX.Connect.Models.Enums;
using System;
using System.Net.Sockets;

namespace MIBENIX.Connect
{
    public class MibenixDevice
    {
        public MibenixDevice() { }
        public MibenixDevice(MibenixConfig config)
        {
            Config = config;
            if (config.DeviceType != DeviceType.Auto)
            {
                this.InitialSpecifications(new DeviceInfo { DeviceCode = (int)config.DeviceType });
            }
        }

        public MibenixConfig Config { get; set; }
        public MibenixDeviceSpecifications Specifications { get; internal set; }

        /// <summary>
        /// InitialSpecifications finds these public static fields by reflection, so a model has to
        /// be exposed here to be matched.
        /// </summary>
        public static MibenixDeviceSpecifications MIBENIX02Wave = MibenixModels.MIBENIX02Wave;
        public static MibenixDeviceSpecifications MIBENIX2000LW = MibenixModels.MIBENIX2000LW;
        public static MibenixDeviceSpecifications MIBENIX04Wave = MibenixModels.MIBENIX04Wave;
        public static MibenixDeviceSpecifications MIBENIX4320LWA = MibenixModels.MIBENIX4320LWA;

        public string SendTextCommand(string command)
        {
            TcpClient tcpClient = new TcpClient();
            try
            {
                string response = null;
                tcpClient.Connect(Config.IP, Config.Port);

                NetworkStream networkStream = tcpClient.GetStream();
                // It makes up to three attempts, each sending "username:password". The command is
                // sent only after a reply that starts with "Successful Login". If no login
                // succeeds, the last login reply is returned instead.
                var times = 3;
                while (times-- > 0)
                {
                    response = networkStream.WriteThenReadString($"{Config.Username}:{Config.Password}");                    
                    if (response.StartsWith("Successful Login"))
                    {
                        response = networkStream.WriteThenReadString(command);
                        break;
                    }
                }
                networkStream.Close();
                tcpClient.Close();
                networkStream.Dispose();
                tcpClient.Dispose();
                return response;
            }
            catch (Exception) { tcpClient.Dispose(); }
            return null;
        }
    }
}
