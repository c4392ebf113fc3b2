/*
 * Writes one property to a device as a blocking call and returns a bool outcome. The synchronous
 * retriever's SetDeviceProperty passes its writes here.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    public interface ISynchronousWriteRequestSender
    {
        bool SendWriteRequest(BacnetProperty bacnetProperty, BacnetDevice device);
    }
}
