using MvvmCross.Core.ViewModels;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Device summary view model:
    /// Display the summary information of a scanned device (not all the information is displayed)
    /// </summary>
    public class DeviceSummaryViewModel : BaseDeviceViewModel
    {
        #region Constructors

        /// <summary>
        /// The device is set at construction, so the bound properties can be read at once.
        /// </summary>
        public DeviceSummaryViewModel(Device device)
        {
            UpdateDeviceSummaryViewModelWithDevice(device);
        }
        #endregion

        #region Init

        public void Init(DeviceSummaryNavObject navObject)
        {
        }

        #endregion

        #region NavigationObject

        public class DeviceSummaryNavObject
        {
        }
        #endregion

        #region MvxViewModelOverride

        /// <summary>
        /// Start
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(DeviceSummaryNavObject savedState)
        {
            Init(savedState);
        }

        public DeviceSummaryNavObject SaveState()
        {
            var navObj = new DeviceSummaryNavObject();

            return navObj;
        }
        #endregion

        /// <summary>
        /// Update device
        /// </summary>
        /// <param name="device"></param>
        public void UpdateDeviceSummaryViewModelWithDevice (Device device)
        {
            // Swapping the device raises every property, so a reused row shows the new data.
            this.Device = device;
        }
    }
}
