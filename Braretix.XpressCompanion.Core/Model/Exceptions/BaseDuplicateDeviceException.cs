/*
 * Abstract base for exceptions that report a clashing device, carrying its id, hostname, MAC
 * address, host id and model name as properties set only at construction.
 */
using System;

namespace Braretix.XpressCompanion.Core.Model.Exceptions
{
    public abstract class BaseDuplicateDeviceException : Exception
    {
        public int Id { get; private set;}
        public string Hostname { get; private set;}
        public string MacAddress { get; private set;}
        public string HostId { get; private set; }
        public string ModelName { get; private set; }

        /// <summary>
        /// The shorter constructors chain to the full one and fill the missing host id and model
        /// name with empty strings rather than null.
        /// </summary>
        public BaseDuplicateDeviceException(int id, string hostname, string macAddress): this(id, hostname, macAddress, string.Empty)
        {

        }

        public BaseDuplicateDeviceException(int id, string hostname, string macAddress, string hostId) : this(id, hostname, macAddress, hostId, string.Empty)
        {
        }

        public BaseDuplicateDeviceException(int id, string hostname, string macAddress, string hostId, string modelName)
        {
            this.Id = id;
            this.Hostname = hostname;
            this.MacAddress = macAddress;
            this.HostId = hostId;
            this.ModelName = modelName ;
        }
    }
}
