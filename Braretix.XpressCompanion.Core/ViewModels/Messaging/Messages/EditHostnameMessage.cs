/*
 * A keyed string message; DeviceListViewModel applies its Value as the edited device's hostname.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public class EditHostnameMessage : BaseMessage<string>
    {
        public EditHostnameMessage(object sender) : base(sender) { }
    }
}
