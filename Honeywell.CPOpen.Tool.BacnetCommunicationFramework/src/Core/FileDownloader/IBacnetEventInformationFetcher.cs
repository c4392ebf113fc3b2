/*
 * Requests event information for one object, or alarm information for a whole device. Each result
 * comes back through an EventInfoResult callback rather than a return value.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    public interface IBacnetEventInformationFetcher
    {
        void GetEventInformationBacnetDevice(BacnetDevice bacnetDevice, uint objectId,
            Action<EventInfoResult> callBack);
        void GetAlarmInformationBacnetDevice(BacnetDevice bacnetDevice, Action<EventInfoResult> callBack);
    }
}
