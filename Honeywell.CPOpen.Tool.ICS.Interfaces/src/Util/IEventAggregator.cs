using System;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// Delivers published events to the callbacks subscribed for the event argument type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Calls every callback subscribed for <typeparamref name="T"/>.
        /// </summary>
        void Publish<T>(T eventArgs);

        /// <summary>
        /// Calls every callback subscribed for <typeparamref name="T"/>.
        /// </summary>
        void PublishAsync<T>(T eventArgs);

        /// <summary>
        /// Subscribes a callback and returns the token that unsubscribes it.
        /// </summary>
        EventSubscriptionToken Subscribe<T>(Action<T> callback);

        /// <summary>
        /// True when a callback for <typeparamref name="T"/> is subscribed.
        /// </summary>
        bool HasSubscribed<T>(Action<T> callback);

        /// <summary>
        /// Removes the callback of the token.
        /// </summary>
        bool Unsubscribe(EventSubscriptionToken subscriptionToken);

        /// <summary>
        /// Removes every callback.
        /// </summary>
        void UnSubscribeAll();
    }
}
