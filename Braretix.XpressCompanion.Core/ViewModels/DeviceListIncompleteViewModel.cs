namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Device list incomplete view model:
    /// Subview model of the basedevicelistviewmodel to display incompleted devices
    /// </summary>
    public class DeviceListIncompleteViewModel : DeviceListViewModel
    {
        #region Properties

        /// <summary>
        /// Only incomplete devices are displayed
        /// </summary>
        public override bool FilterOnIsComplete
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
