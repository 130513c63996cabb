/*
 * Connection settings: the model choice, the TCP endpoint, and the credentials sent as
 * "username:password".
 */
using MIBENIX.Connect.Models.Enums;

namespace MIBENIX.Connect
{
    public class MibenixConfig
    {
        public DeviceType DeviceType { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }        
    }
}
