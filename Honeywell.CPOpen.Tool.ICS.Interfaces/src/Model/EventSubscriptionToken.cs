/*
 * Identifies one event subscription by a fresh GUID string; the private constructor leaves
 * GetNewToken as the only way to create a token.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model
{
    public class EventSubscriptionToken
    {
        private EventSubscriptionToken()
        {
        }

        public static EventSubscriptionToken GetNewToken()
        {
            var id = Guid.NewGuid().ToString();
            return new EventSubscriptionToken {Value = id};
        }

        public string Value { get; private set; }
    }
}
