namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Device list complete view model:
    /// Subview model of the basedevicelistviewmodel to display completed devices
    /// </summary>
    public class DeviceListCompleteViewModel : DeviceListViewModel
    {
        #region Properties

        /// <summary>
        /// Only complete devices are displayed
        /// </summary>
        public override bool FilterOnIsComplete
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
