/*
 * Type-keyed publish and subscribe. Subscribe registers a callback for an event type and returns a
 * token, which Unsubscribe later takes to remove it.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetEventBroker
    {
        void Publish<T>(T eventArgs);
        Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File.EventSubscriptionToken Subscribe<T>(Action<T> callback);
        bool Unsubscribe(Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File.EventSubscriptionToken subscriptionToken);
    }
}
