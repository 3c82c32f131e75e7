/*
 * Extension methods on Device: one fills the gaps in a device from another record of it, and the
 * other builds a new Device carrying the same six property values.
 */
using System;

namespace Braretix.XpressCompanion.Core.Model.Extension
{
    public static class DeviceExtension
    {
        /// <summary>
        /// Only fields that are empty on the target get filled: no id, a null or empty string, a
        /// false flag or a default ScanDate. Values already set are never overwritten, so the
        /// target wins on conflict; a target hostname "pc1" stays even when mergeDevice has "pc2".
        /// </summary>
        public static void MergeWithDevice(this Device device, Device mergeDevice)
        {
            // Update Id if needed
            if (!device.HasId && mergeDevice.HasId)
            {
                device.Id = mergeDevice.Id;
            }

            // Update Hostname if needed
            if (string.IsNullOrEmpty(device.Hostname) && !string.IsNullOrEmpty(mergeDevice.Hostname))
            {
                device.Hostname = mergeDevice.Hostname;
            }

            // Update MacAddress if needed
            if (string.IsNullOrEmpty(device.MacAddress) && !string.IsNullOrEmpty(mergeDevice.MacAddress))
            {
                device.MacAddress = mergeDevice.MacAddress;
            }

            // Update HostId if needed
            if (string.IsNullOrEmpty(device.HostId) && !string.IsNullOrEmpty(mergeDevice.HostId))
            {
                device.HostId = mergeDevice.HostId;
            }

            // Update IsFromManualInput if needed
            if (!device.IsFromManualInput && mergeDevice.IsFromManualInput)
            {
                device.IsFromManualInput = mergeDevice.IsFromManualInput;
            }

            // Update ScanDate if needed
            if (device.ScanDate == default(DateTimeOffset) && mergeDevice.ScanDate != default(DateTimeOffset))
            {
                device.ScanDate = mergeDevice.ScanDate;
            }
        }

        /// <summary>
        /// Sets the same six properties that the merge handles onto a fresh instance, so assigning
        /// to the copy's properties leaves the source device's values as they were.
        /// </summary>
        public static Device CopyDevice(this Device device)
        {
            Device copiedDevice = new Core.Model.Device
            {
                Id = device.Id,
                Hostname = device.Hostname,
                MacAddress = device.MacAddress,
                HostId = device.HostId,
                IsFromManualInput = device.IsFromManualInput,
                ScanDate = device.ScanDate
            };

            return copiedDevice;
        }
    }
}
