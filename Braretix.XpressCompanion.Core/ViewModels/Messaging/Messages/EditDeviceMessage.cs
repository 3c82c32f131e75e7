/*
 * A keyed message carrying an EditDeviceData Value, which DeviceListViewModel handles.
 */
using Braretix.XpressCompanion.Core.ViewModels.Edition;

namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public class EditDeviceMessage : BaseMessage<EditDeviceData>
    {
        public EditDeviceMessage(object sender) : base(sender) { }
    }
}
