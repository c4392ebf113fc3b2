/*
 * Creates opaque subscription tokens. The constructor is private, so GetNewToken is the only way
 * to get one. Each token holds a fresh GUID string, and its private setter means the value never
 * changes after creation.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    public class EventSubscriptionToken
    {
        EventSubscriptionToken()
        {           
        }

        public static EventSubscriptionToken GetNewToken()
        {
            string tokenString = Guid.NewGuid().ToString();
            return new EventSubscriptionToken() { Value = tokenString };
        }

        public string Value
        {
            get;
            private set;
        }
    }
}
