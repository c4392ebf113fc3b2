/*
 * A reader chosen per device through DoesSupport. GetRequestTokens builds request tokens for the
 * properties to read, given a token list and the originating request, and returns a list of ints.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetPropertyReader
    {
        bool DoesSupport(BacnetDevice bacnetDevice);
        List<int> GetRequestTokens(BacnetDevice deviceToSendRequest, IEnumerable<BacnetProperty> propertiesToRead, List<BacnetRequestToken> requestTokens, BacnetReadWriteRequest readWriteRequest);
    }
}
