/*
 * Routes events to subscribers by event type. Subscribe stores a callback under a new GUID token
 * and returns that token; Publish finds every stored callback that is an Action of the event type,
 * calls each in turn and logs any exception at Fatal level, and Unsubscribe removes a callback by
 * its token. GetInstance lazily creates one shared aggregator for callers that do not build their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// Keys are token GUID strings, values the callbacks stored as object, so callbacks of all
        /// event types share this one dictionary.
        /// </summary>
        private readonly IDictionary<string, object> _callbacksDictionary;
        internal static IEventAggregator _instance;

        public EventAggregator()
        {
            _callbacksDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Creates the shared instance on first access; _instance is internal, so code in this
        /// assembly can set a different aggregator first.
        /// </summary>
        public static IEventAggregator GetInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventAggregator();
                }

                return _instance;
            }
        }

        public void Publish<T>(T eventArgs)
        {
            // Matches by delegate type through "is", so through delegate variance an Action of a
            // base reference type also receives the event; the list is copied so callbacks may
            // subscribe or unsubscribe during the loop.
            var callbackList = _callbacksDictionary.Where(x => x.Value is Action<T>).ToList();
            foreach (var item in callbackList)
            {
                var callback = (Action<T>) item.Value;
                try
                {
                    callback(eventArgs);
                }
                catch (Exception ex)
                {
                    // A failing callback is logged and the loop moves on, so later subscribers
                    // still get the event.
                    Logger.Logger.Fatal("Exception", () =>
                    {
                        return $"Message: {ex.Message}\n Stacktrace: {ex.StackTrace} at time {TimeProvider.GetCurrentTime()}";
                    });
                }
            }
        }

        /// <summary>
        /// Follows the same steps as Publish: snapshot, invoke each callback in turn on the calling
        /// thread, log failures.
        /// </summary>
        public void PublishAsync<T>(T eventArgs)
        {
            // Callbacks are copied before the loop, so subscribing or unsubscribing from inside a
            // callback does not disturb the enumeration.
            var callbackList = _callbacksDictionary.Where(x => x.Value is Action<T>).ToList();
            foreach (var item in callbackList)
            {
                var callback = (Action<T>) item.Value;
                try
                {
                    callback(eventArgs);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Fatal("Exception", () =>
                    {
                        return $"Message: {ex.Message}\n Stacktrace: {ex.StackTrace} at time {TimeProvider.GetCurrentTime()}";
                    });
                }
            }
        }

        /// <summary>
        /// Each call gets a new token, so the same callback subscribed twice is stored twice and
        /// runs twice per event.
        /// </summary>
        public EventSubscriptionToken Subscribe<T>(Action<T> callback)
        {
            var token = EventSubscriptionToken.GetNewToken();
            _callbacksDictionary.Add(token.Value, callback);
            return token;
        }

        /// <summary>
        /// Returns true when any stored callback is an Action&lt;T&gt;, whichever callback that is.
        /// </summary>
        public bool HasSubscribed<T>(Action<T> callback)
        {
            return _callbacksDictionary.Any(x => x.Value is Action<T>);
        }

        public bool Unsubscribe(EventSubscriptionToken subscriptionToken)
        {
            // A null token counts as success; an unknown or already removed token gives false.
            return subscriptionToken == null || _callbacksDictionary.Remove(subscriptionToken.Value);
        }

        public void UnSubscribeAll()
        {
            _callbacksDictionary.Clear();
        }
    }
}
