/*
 * Lets derived view models publish messages on the shared messenger hub; subclasses can override
 * it.
 */
using MvvmCross.Plugins.Messenger;

namespace Braretix.XpressCompanion.Core.ViewModels.Messaging
{
    public abstract class BaseMessengerViewModel : BaseMessageViewModel
    {
        protected virtual void SendMessage<TMessage>(TMessage message) where TMessage: MvxMessage
        {
            MessengerHub.Publish(message);
        }
    }
}
