using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model.Extension;
using Braretix.XpressCompanion.Core.Services.Export;
using Braretix.XpressCompanion.Core.Services.Import;
using MvvmCross.Platform;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Services.Database;

namespace Braretix.XpressCompanion.Core.Model
{
    public class ProjectManager
    {
        #region Singleton pattern
        private static ProjectManager m_Instance;

        private static object m_SyncRoot = new Object(); 

        public static ProjectManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        if (m_Instance == null)
                            m_Instance = new ProjectManager();
                    }
                }
                return m_Instance;
            }
        }
        #endregion Singleton pattern

        private readonly AsyncLock m_AsyncLock = new AsyncLock(); 
        private BatchableObservableCollection<Device> m_Devices;
        public ReadOnlyObservableCollection<Device> Devices { get; private set; }

        private ProjectManager()
        {
            // Blocks on the database read inside the constructor; running it on the thread pool
            // avoids deadlocking a UI synchronization context.
            m_Devices = new BatchableObservableCollection<Device>(Task.Run(async () => await ProjectDataService.Instance.GetDeviceListAsync()).Result);
            Devices = new ReadOnlyObservableCollection<Device>(m_Devices);
        }

        public async Task AddDeviceAsync(Device device)
        {
            // Serializes writes so the database and the in-memory list stay in the same order of
            // changes.
            using (await m_AsyncLock.LockAsync())
            {
                await ProjectDataService.Instance.InsertModelAsync(device);
                m_Devices.Add(device);
            }
        }

        public async Task ModifyDeviceAsync(Device device)
        {
            using (await m_AsyncLock.LockAsync())
            {
                await ProjectDataService.Instance.UpdateModelAsync(device);
                // Throws if the id is no longer in memory, because IndexOf(null) returns -1.
                m_Devices[m_Devices.IndexOf(m_Devices.FirstOrDefault(d => d.Id == device.Id))] = device;
            }
        }

        public async Task RemoveDeviceAsync(Device device)
        {
            using (await m_AsyncLock.LockAsync())
            {
                await ProjectDataService.Instance.DeleteModelAsync(device);
                m_Devices.Remove(m_Devices.FirstOrDefault(d => d.Id == device.Id));
            }
        }

        public async Task ClearDevicesAsync()
        {
            using (await m_AsyncLock.LockAsync())
            {
                await ProjectDataService.Instance.ClearDeviceInfoListAsync();
                m_Devices.Clear();
            }
        }

        public async Task<ImportResult> ImportDeviceListAsync()
        {
            ImportResult result = await ImportManager.Instance.ImportDeviceListFromStreamFactoryAsync();
            HashSet<string> uniqueMacAddressSet = new HashSet<string>();
            HashSet<string> uniqueHostnameSet = new HashSet<string>();

            // Cleanup of duplicated Mac Address & Hostname in the filtered imported list
            foreach (Device importedDevice in result.ImportedDevice.ToList())
            {
                // Hostname duplicates are compared case-insensitively, so "ctl-1" and "CTL-1"
                // collapse to the first one seen.
                if (!String.IsNullOrEmpty(importedDevice.Hostname) && uniqueHostnameSet.Contains(importedDevice.Hostname?.ToUpperInvariant()))
                {
                    result.ImportedDevice.Remove(importedDevice);
                    result.RecordIgnoredCount++;
                }
                else
                {
                    // Null hostnames are added to the set too, but the empty-string check above
                    // keeps them from ever being treated as duplicates.
                    uniqueHostnameSet.Add(importedDevice.Hostname?.ToUpperInvariant());

                    // The MAC check is reached only by rows that passed the hostname check, so
                    // each dropped row is counted once.
                    if (!String.IsNullOrEmpty(importedDevice.MacAddress) && uniqueMacAddressSet.Contains(importedDevice.MacAddress?.ToUpperInvariant()))
                    {
                        result.ImportedDevice.Remove(importedDevice);
                        result.RecordIgnoredCount++;
                    }
                    else
                    {
                        uniqueMacAddressSet.Add(importedDevice.MacAddress?.ToUpperInvariant());
                    }
                }
            }
            // The merge holds m_AsyncLock, so add, edit or remove calls wait until it is done.
            using (await m_AsyncLock.LockAsync())
            {
                result.RecordImportedCount = await MergeDeviceList(result.ImportedDevice);
            }

            return result;
        }

        /// <summary>
        /// Matches each imported device to stored ones by exact hostname and MAC address, then
        /// commits all adds, updates and deletes in one transaction. Returns adds plus updates, or
        /// 0 on failure.
        /// </summary>
        private async Task<int> MergeDeviceList(List<Device> deviceList)
        {
            int totalChangedCount = 0;
            List<Device> devicesToAdd = new List<Device>();
            List<Device> devicesToUpdate = new List<Device>();
            HashSet<int> devicesToRemove = new HashSet<int>();

            // Create dictionaries in order to efficiently acccess
            // our devices by their Id, Hostname or MAC address.

            // Column Index should never change unless a device has been removed
            Task<Dictionary<int, int>> idToIndexDictionaryTask = Task.Run(() =>
            {
                Dictionary<int, int> tmpIdToIndexDictionary =  new Dictionary<int, int>();
                for (int i = 0; i < m_Devices.Count; ++i)
                {
                    // Add throws on a duplicate Id; unsaved devices with Id 0 would collide here.
                    tmpIdToIndexDictionary.Add(m_Devices[i].Id, i);
                }
                return tmpIdToIndexDictionary;
            });

            Dictionary<int, Device> idToDeviceDictionary = Devices.ToDictionary(d => d.Id);

            Dictionary<string, int> hostnameToDeviceIdDictionary = new Dictionary<string, int>();
            Dictionary<string, int> macAddressToDeviceIdDictionary = new Dictionary<string, int>();
            foreach (Device device in Devices)
            {
                // Only the first stored device for each key is indexed; this lookup is
                // case-sensitive, unlike the import dedup.
                if (!string.IsNullOrEmpty(device.Hostname) && !hostnameToDeviceIdDictionary.ContainsKey(device.Hostname))
                {
                    hostnameToDeviceIdDictionary.Add(device.Hostname, device.Id);
                }

                if (!string.IsNullOrEmpty(device.MacAddress) && !macAddressToDeviceIdDictionary.ContainsKey(device.MacAddress))
                {
                    macAddressToDeviceIdDictionary.Add(device.MacAddress, device.Id);
                }
            }

            // We create a list of all devices to add, one for all devices to update and one for devices to delete
            // to execute in one operation : a transaction.
            // They're all submitted to the database in a single atomic transaction, either all committed together or rollbacked in case of error.
            // Afterwards, we finally update our ProjectManager devices list.
            // This provides both a resilient in-memory database and an up-to-date database.
            foreach (Device device in deviceList)
            {
                Device deviceByHostname = (string.IsNullOrEmpty(device.Hostname) == false && hostnameToDeviceIdDictionary.ContainsKey(device.Hostname)) ? idToDeviceDictionary[hostnameToDeviceIdDictionary[device.Hostname]] : null;
                Device deviceByMacAddress = (string.IsNullOrEmpty(device.MacAddress) == false && macAddressToDeviceIdDictionary.ContainsKey(device.MacAddress)) ? idToDeviceDictionary[macAddressToDeviceIdDictionary[device.MacAddress]] : null;

                // A stored device that an earlier row already updates keeps that row's values;
                // this row only fills what they left empty.
                Device updatedDevice = devicesToUpdate.FirstOrDefault(d => d.Id == deviceByHostname?.Id || d.Id == deviceByMacAddress?.Id);
                if (updatedDevice != null)
                {
                    updatedDevice.MergeWithDevice(device);
                    continue;
                }

                // Both keys point to the same stored device, so it is simply updated in place.
                if (deviceByHostname != null && deviceByMacAddress != null && deviceByHostname.Id == deviceByMacAddress.Id)
                {
                    // Merge in the imported data
                    device.MergeWithDevice(deviceByHostname);
                    devicesToUpdate.Add(device);
                }
                else if (deviceByHostname != null && deviceByMacAddress != null && deviceByHostname.Id != deviceByMacAddress.Id)
                {
                    // The hostname and MAC address match different stored devices. The
                    // hostname-matched device is removed and the MAC-matched one absorbs the
                    // import, so one row survives.
                    if(!devicesToRemove.Contains(deviceByHostname.Id) && !devicesToRemove.Contains(deviceByMacAddress.Id))
                    { 
                        devicesToRemove.Add(deviceByHostname.Id);
                        // Merge in the imported data
                        device.MergeWithDevice(deviceByMacAddress);
                        devicesToUpdate.Add(device);
                    }
                    else
                    {
                        if (devicesToRemove.Contains(deviceByHostname.Id))
                        {
                            device.MergeWithDevice(deviceByHostname);
                        }
                        else if (devicesToRemove.Contains(deviceByMacAddress.Id))
                        {
                            device.MergeWithDevice(deviceByMacAddress);
                        }

                        // One of the two matches is already scheduled for deletion, so the merged
                        // data is inserted as a new row instead.
                        devicesToAdd.Add(device);
                    }
                }
                else if (deviceByHostname != null && deviceByMacAddress == null)
                {
                    // Merge in the imported data; a device already scheduled for deletion is not
                    // updated, the merged data is inserted as a new row instead, as above.
                    device.MergeWithDevice(deviceByHostname);
                    (devicesToRemove.Contains(deviceByHostname.Id) ? devicesToAdd : devicesToUpdate).Add(device);
                }
                else if (deviceByHostname == null && deviceByMacAddress != null)
                {
                    // Merge in the imported data, as above.
                    device.MergeWithDevice(deviceByMacAddress);
                    (devicesToRemove.Contains(deviceByMacAddress.Id) ? devicesToAdd : devicesToUpdate).Add(device);
                }
                else if (!String.IsNullOrEmpty(device.Hostname) || !String.IsNullOrEmpty(device.MacAddress))
                {
                    // Always true here, since the branches above cover every case where a match
                    // exists.
                    if (deviceByHostname == null && deviceByMacAddress == null)
                    {
                        devicesToAdd.Add(device);
                    }
                }
                else 
                {
                    // That definitely should not happen if the imported data is valid.
                    // Discard the imported data.
                }
            }

            // Everything's ready, call our transactional method to insert/update/delete in the database
            bool transactionSuccessful = ProjectDataService.Instance.MergeDeviceListTransaction(devicesToAdd, devicesToUpdate, devicesToRemove.ToList());

            // Update in-memory representation if transaction successful
            if (transactionSuccessful)
            {
                Dictionary<int, int> idToIndexDictionary = await idToIndexDictionaryTask;

                // We have to get a new index for devices to update since we might have added (and have shifted indexes) in between
                m_Devices.ReplaceRange(devicesToUpdate.ToDictionary(d => idToIndexDictionary[d.Id]));
                m_Devices.AddRange(devicesToAdd);
                foreach (int id in devicesToRemove)
                {
                    // Removal runs last so that the index-based replace above still points at the
                    // right positions.
                    m_Devices.Remove(m_Devices.FirstOrDefault(d => d.Id == id));
                }

                totalChangedCount = devicesToAdd.Count + devicesToUpdate.Count;
            }
            return totalChangedCount;
        }

        public async Task ExportDeviceListAsync()
        {
            await ExportManager.Instance.ExportDeviceListAsync(Devices);
        }
    }
}
