/*
 * A keyed message with a plain string Value, told apart from the others only by its type.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public class EditStringMessage : BaseMessage<string>
    {
        public EditStringMessage(object sender) : base(sender) { }
    }
}
