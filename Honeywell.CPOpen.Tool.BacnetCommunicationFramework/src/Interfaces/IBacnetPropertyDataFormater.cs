using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// This component is used to confirm the decoding from bacnet data.
    /// </summary>
    public interface IBacnetPropertyDataFormater
    {
        /// <summary>
        /// This method will format the bacnet data.
        /// </summary>
        /// <param name="unformatedPropertyDatas"></param>
        /// <returns></returns>
        IEnumerable<BacnetProperty> Format(IEnumerable<UnformattedBacnetPropertyData> unformatedPropertyDatas);
        /// <summary>
        /// The original request is passed in so the reply can be matched to the properties that
        /// were written.
        /// </summary>
        IEnumerable<BacnetProperty> FormatWriteResponse(IEnumerable<UnformattedBacnetPropertyData> decodedPropertyDatas, BacnetReadWriteRequest requestedPropertiesToWrite);
    }
}
