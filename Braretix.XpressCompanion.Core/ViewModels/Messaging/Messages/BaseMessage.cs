/*
 * The base for messenger messages. It carries a Guid Key that receivers compare with the key they
 * handed out; the generic form adds a typed Value.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages
{
    public abstract class BaseMessage : MvxMessage
    {
        public Guid Key { get; set; }

        public BaseMessage(object sender) : base(sender) { }
    }

    public abstract class BaseMessage<T> : BaseMessage
    {
        public T Value { get; set; }

        public BaseMessage(object sender) : base(sender) { }
    }
}
