/*
 * Gives derived view models a messenger hub. The hub is resolved from the Mvx container on first
 * use and then reused by this instance.
 */
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace Braretix.XpressCompanion.Core.ViewModels.Messaging
{
    public abstract class BaseMessageViewModel : BaseViewModel
    {
        protected IMvxMessenger MessengerHub
        {
            get
            {
                if (m_MessengerHub == null)
                {
                    m_MessengerHub = Mvx.Resolve<IMvxMessenger>();
                }
                return m_MessengerHub;
            }
        }

        private IMvxMessenger m_MessengerHub;
    }
}
