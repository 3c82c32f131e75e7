/*
 * Android view-pager screen model over the shared device list base; it keeps no state of its own,
 * so SaveState and ReloadState round-trip an empty nav object, and it ignores every received
 * message.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Droid
{
    public class DeviceListViewPagerViewModel : BaseDeviceListViewModel
    {
        public void Init(DeviceListViewPagerNavObject navObject)
        {
        }

        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(DeviceListViewPagerNavObject savedState)
        {
            Init(savedState);
        }

        public DeviceListViewPagerNavObject SaveState()
        {
            return new DeviceListViewPagerNavObject
            {
            };
        }

        protected override void OnMessageReceived<TMessage>(TMessage message)
        {
        }

        public class DeviceListViewPagerNavObject
        {
        }
    }
}
