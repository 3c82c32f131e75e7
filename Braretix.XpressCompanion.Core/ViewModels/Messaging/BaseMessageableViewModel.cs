/*
 * Lets derived view models receive messenger messages through a single OnMessageReceived override.
 * SubcribeToMessage keeps subscriptions in two maps, one permanent and one single-use, with at
 * most one per message type in each. MessageReceived disposes a single-use subscription on its
 * first delivery before forwarding the message, so a later message of that type needs a new
 * subscription.
 */
using System;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;

namespace Braretix.XpressCompanion.Core.ViewModels.Messaging
{
    public abstract class BaseMessageableViewModel : BaseMessageViewModel
    {
        protected abstract void OnMessageReceived<TMessage>(TMessage message) where TMessage : BaseMessage;

        protected void SubcribeToMessage<TMessage>(bool singleUseSubscription = false) where TMessage : BaseMessage
        {
            var messageType = typeof(TMessage).FullName;
            var tokenDictionary = singleUseSubscription ? m_SingleUseMessageTokenDictionary : m_MessageTokenDictionary;
            if (!tokenDictionary.ContainsKey(messageType))
            {
                // The token is stored so the subscription stays referenced and can be disposed
                // later. A repeat call for the same type and kind does nothing.
                tokenDictionary[messageType] = MessengerHub.Subscribe<TMessage>(MessageReceived);
            }
        }

        private void MessageReceived<TMessage>(TMessage message) where TMessage : BaseMessage
        {
            var messageType = typeof(TMessage).FullName;

            if (m_SingleUseMessageTokenDictionary.ContainsKey(messageType))
            {
                m_SingleUseMessageTokenDictionary[messageType].Dispose();
                m_SingleUseMessageTokenDictionary.Remove(messageType);
            }

            OnMessageReceived(message);
        }

        private Dictionary<string, MvxSubscriptionToken> m_MessageTokenDictionary = new Dictionary<string, MvxSubscriptionToken>();
        private Dictionary<string, MvxSubscriptionToken> m_SingleUseMessageTokenDictionary = new Dictionary<string, MvxSubscriptionToken>();
    }
}
