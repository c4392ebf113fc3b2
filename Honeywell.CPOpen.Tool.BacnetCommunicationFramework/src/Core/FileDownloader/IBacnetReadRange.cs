/*
 * Reads a range of items of an object's property on a device, by index, reference index and count,
 * and returns the result through a callback.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    public interface IBacnetReadRange
    {
        void ReadRange(BacnetDevice bacnetDevice, uint objectId, uint propertyId, int index,int refIndex ,int count, Action<ReadRangeResult> callBackAction);
    }
}
