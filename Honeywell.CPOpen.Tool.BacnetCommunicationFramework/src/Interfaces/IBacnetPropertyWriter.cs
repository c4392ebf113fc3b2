/*
 * Write counterpart of the property reader: it builds the requests for properties to write to a
 * device and returns nothing.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetPropertyWriter
    {
        void GetRequestTokens(BacnetDevice deviceToSendRequest, IEnumerable<BacnetProperty> propertiesToWrite, BacnetReadWriteRequest readWriteRequest);
    }
}
