/*
 * Auto (0) defers to the device's report; the other values equal the models' DeviceCode.
 */
namespace MIBENIX.Connect.Models.Enums
{
    public enum DeviceType
    {
        Auto,
        MIBENIX02Wave = 10,
        MIBENIX2000LW = 11,
        MIBENIX04Wave = 20,
        MIBENIX4320LWA = 21,
    }
}
