using System.Collections.Generic;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.Services.Database
{
    /// <summary>
    /// Interface describing an asynchronous access to the database for all types.
    /// </summary>
    public interface IAsyncBaseDataService
    {
        /// <summary>
        /// Each accepts any IPersistableModel, so one service writes every persistable type.
        /// </summary>
        Task<int> InsertModelAsync(IPersistableModel model);
        Task<int> UpdateModelAsync(IPersistableModel model);
        Task<int> DeleteModelAsync(IPersistableModel model);
    }

    /// <summary>
    /// Interface describing an asynchronous access to the database for project types.
    /// </summary>
    public interface IAsyncProjectDataService : IAsyncBaseDataService
    {
        Task<ApplicationInfo> GetApplicationInfoAsync();
        Task<List<Device>> GetDeviceListAsync();
        Task<Device> GetDeviceByIdAsync(int id);
        Task<Device> GetDeviceByHostnameAsync(string hostname);
        Task<Device> GetDeviceByMacAddressAsync(string macAddress);
        Task ClearDeviceInfoListAsync();
        /// <summary>
        /// Unlike the other members this one is synchronous and returns bool; removals are given as
        /// ids, additions and updates as whole Device objects.
        /// </summary>
        bool MergeDeviceListTransaction(
            List<Device> devicesToAdd,
            List<Device> devicesToUpdate,
            List<int> devicesToRemove);
    }
}
