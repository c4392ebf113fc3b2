/*
 * Declares reading a device's supported properties, an event raised as properties arrive, marking
 * a device as supporting read-property-multiple, and stopping the processing.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IDeviceDetailsUpdater
    {
        void ReadSupportedproperties(uint instanceId);

        event EventHandler<EventArgs<BacnetReadWriteRequestCallBackData>> BacnetPropertyRecieved;

        void SetDeviceSupportsRpm(uint deviceInstace);

        void StopProcessing();
    }
}
