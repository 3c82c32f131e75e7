/*
 * A keyed message type carrying a string Value as EditHostIdMessage.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public class EditHostIdMessage : BaseMessage<string>
    {
        public EditHostIdMessage(object sender) : base(sender) { }
    }
}
