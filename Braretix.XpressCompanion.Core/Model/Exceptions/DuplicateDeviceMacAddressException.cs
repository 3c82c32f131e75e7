/*
 * Exception type that marks a duplicate MAC address apart from other duplicate-device cases. It
 * adds no members, and each constructor forwards to the base, which stores empty strings for any
 * host id or model name not given.
 */
namespace Braretix.XpressCompanion.Core.Model.Exceptions
{
    public class DuplicateDeviceMacAddressException : BaseDuplicateDeviceException
    {
        public DuplicateDeviceMacAddressException(int id, string hostname, string macAddress) : base(id, hostname, macAddress, string.Empty)
        {
        }

        public DuplicateDeviceMacAddressException(int id, string hostname, string macAddress, string hostId) : base(id, hostname, macAddress, hostId, string.Empty)
        {
        }

        public DuplicateDeviceMacAddressException(int id, string hostname, string macAddress, string hostId, string modelName) : base(id, hostname, macAddress, hostId, modelName)
        {
        }
    }
}
