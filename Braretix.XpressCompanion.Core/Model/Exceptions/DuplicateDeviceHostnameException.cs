/*
 * Exception type that marks a duplicate hostname apart from other duplicate-device cases. It adds
 * no members, and its constructors pass straight to the base, with an omitted host id or model
 * name stored as an empty string.
 */
namespace Braretix.XpressCompanion.Core.Model.Exceptions
{
    public class DuplicateDeviceHostnameException : BaseDuplicateDeviceException
    {
        public DuplicateDeviceHostnameException(int id, string hostname, string macAddress) : base(id, hostname, macAddress, string.Empty)
        {
        }


        public DuplicateDeviceHostnameException(int id, string hostname, string macAddress, string hostId) : base(id, hostname, macAddress, hostId, string.Empty)
        {
        }

        public DuplicateDeviceHostnameException(int id, string hostname, string macAddress, string hostId, string modelName) : base(id, hostname, macAddress, hostId, modelName)
        {
        }
    }
}
