/*
 * A keyed message with a string Value; receivers match it by type and Key.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public class EditMacAddressMessage : BaseMessage<string>
    {
        public EditMacAddressMessage(object sender) : base(sender) { }
    }
}
