/*
 * Describes a persisted SQLite record for a network device, identified by hostname, host id and
 * MAC address. Model type and name come from a device template that is looked up lazily by the
 * host-id prefix. A localized "not available" string stands in when no template matches. OnUpsert
 * checks the shared ProjectManager device list and throws when another device already uses this
 * hostname or MAC address.
 */
using System;
using System.Linq;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model.Exceptions;
using Braretix.XpressCompanion.Core.Model.Extension;
using Braretix.XpressCompanion.Core.Model.Templates;
using Braretix.XpressCompanion.Core.Services.Database;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Platform;
using SQLite;

namespace Braretix.XpressCompanion.Core.Model
{
    public class Device : IPersistableModel
    {
        private DeviceTemplate m_DeviceTemplate;
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }
        public string Hostname { get; set; }
        public string HostId { get; set; }
        public string MacAddress { get; set; }

        public string ModelType
        {
            get { return Template?.ModelType ?? Mvx.Resolve<IResourceLoader>().GetString("not_available"); }
        }

        public string ModelName
        {
            get { return Template?.ModelName ?? Mvx.Resolve<IResourceLoader>().GetString("not_available"); }
        }

        [Ignore]
        public DeviceTemplate Template
        {
            get
            {
                // A found template is kept for later reads; when the lookup returns null, it is
                // repeated on every access.
                return m_DeviceTemplate ?? (m_DeviceTemplate = DeviceTemplateManager.Instance.GetTemplateForHostIdPrefix(GetHostIdPrefix()));
            }
        }

        public bool IsFromManualInput { get; set; }
        public DateTimeOffset ScanDate { get; set; }

        public bool HasId
        {
            // Zero is the int default, so it means no Id has been assigned yet.
            get { return Id != default(int); }
        }

        public bool IsComplete
        {
            get
            {
                return !string.IsNullOrEmpty(Hostname) && !string.IsNullOrEmpty(MacAddress);
            }
        }

        public Device() { }

        /// <summary>
        /// Creates a Device with a given MAC address
        /// </summary>
        /// <param name="macAddress">Original MAC address to create the Device with, such as : AA:BB:CC:DD:EE:FF, AABBCCDDEEFF, etc. This MAC Address will be formatted into a pretty, standard format usable within the application.</param>
        public Device(string macAddress, bool isFromManualInput = false)
        {
            // The MAC is normalized here, so later exact string comparisons match records that
            // were entered in different formats.
            MacAddress = MacAddressHelper.FormatMacAddress(macAddress);
            IsFromManualInput = isFromManualInput;
            ScanDate = DateTimeOffset.Now;
        }

        public string GetDefaultHostname()
        {
            // The last three MAC octets are joined after the template prefix: AA:BB:CC:DD:EE:FF
            // gives "prefix-DDEEFF", or "-DDEEFF" with no template.
            return $"{Template?.HostNamePrefix}-{string.Concat(MacAddressHelper.FormatMacAddress(MacAddress).Split(':').Skip(3).Take(3))}";
        }

        private string GetHostIdPrefix()
        {
            // Takes the text before the first dash: "ABC-123" gives "ABC", a HostId with no dash
            // gives the whole string, and a null HostId gives null.
            return HostId?.Split('-').FirstOrDefault();
        }

        public void OnUpsert(bool insert)
        {
            // Check for name/mac address conflicts, which are invalid.
            var conflictingHostnameDevice = ProjectManager.Instance.Devices.FirstOrDefault(d => !String.IsNullOrEmpty(Hostname) && d.Id != Id && d.Hostname == Hostname);
            var conflictingMacAddressDevice = ProjectManager.Instance.Devices.FirstOrDefault(d => !String.IsNullOrEmpty(MacAddress) && d.Id != Id && d.MacAddress == MacAddress);

            // The hostname conflict is checked first, so when both values clash, only the hostname
            // exception is thrown. Both matches are exact and case-sensitive, and this device is
            // skipped by its Id.
            if (conflictingHostnameDevice != null)
            {
                throw new DuplicateDeviceHostnameException(conflictingHostnameDevice.Id, conflictingHostnameDevice.Hostname, conflictingHostnameDevice.MacAddress, conflictingHostnameDevice.HostId, conflictingHostnameDevice.ModelName);
            }

            if (conflictingMacAddressDevice != null)
            {
                throw new DuplicateDeviceMacAddressException(conflictingMacAddressDevice.Id, conflictingMacAddressDevice.Hostname, conflictingMacAddressDevice.MacAddress, conflictingMacAddressDevice.HostId, conflictingMacAddressDevice.ModelName);
            }
        }
    }
}
