/*
 * Routes events to callbacks by the event's compile-time type. Subscribe stores each callback
 * under typeof(T) and a fresh token. Publish looks up the same type and calls every stored
 * callback. Unsubscribe removes the callback whose token matches.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.EventBroker
{
    public class BacnetEventBroker : IBacnetEventBroker
    {
        /// <summary>
        /// The outer key is the event type; the inner dictionary maps a token value to its
        /// Action&lt;T&gt;, stored as object.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Dictionary<string, object>> _callBacDictionaryBasedonType;
        public BacnetEventBroker()
        {
            _callBacDictionaryBasedonType = new ConcurrentDictionary<Type, Dictionary<string, object>>();
        }

        /// <summary>
        /// Matching uses the static T, so Publish&lt;Base&gt;(derived) reaches only Base
        /// subscribers, not subscribers of the derived type.
        /// </summary>
        public void Publish<T>(T eventArgs)
        {
            var type = typeof(T);

            if (!_callBacDictionaryBasedonType.ContainsKey(type))
            {
                return;
            }
            // ToArray takes a snapshot, so the loop below does not enumerate the live dictionary
            // while callbacks run.
            var targetCallbacks = _callBacDictionaryBasedonType[type].Values.ToArray();
            PublishMethod(eventArgs, targetCallbacks);
           
        }

        private void PublishMethod<T>(T eventArgs, IEnumerable<object> callbacksDictionary)
        {
            // The filter skips any stored object that is not an Action<T>; entries added by
            // Subscribe<T> under typeof(T) always pass it.
            foreach (Action<T> callback in callbacksDictionary.Where(x => x is Action<T>))
            {
                // A callback that throws is swallowed so the callbacks after it still run.
                try
                {
                    callback(eventArgs);
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }


        public EventSubscriptionToken Subscribe<T>(Action<T> callback)
        {
            var token = EventSubscriptionToken.GetNewToken();

            var type = typeof(T);
            if (_callBacDictionaryBasedonType.ContainsKey(type))
            {
                _callBacDictionaryBasedonType[type].Add(token.Value, callback);
                return token;
            }

            // The empty inner dictionary is created only for the first subscriber of a type.
            bool addStatus = _callBacDictionaryBasedonType.TryAdd(type, new Dictionary<string, object>());

            if (addStatus)
            {
                _callBacDictionaryBasedonType[type].Add(token.Value, callback);
                return token;
            }

            // TryAdd returns false when another thread added the type between the ContainsKey
            // check and this call; no subscription is made and null is returned.
            return null;
        }

        public bool Unsubscribe(EventSubscriptionToken subscriptionToken)
        {
            // Token values are looked up in every event type, and the first matching entry is
            // removed.
            foreach (var callBacks in _callBacDictionaryBasedonType.Values)
            {
                var key = subscriptionToken.Value;
                if (callBacks.ContainsKey(key))
                {
                    return callBacks.Remove(key);
                }
            }
            return false;
        }
    }
}
