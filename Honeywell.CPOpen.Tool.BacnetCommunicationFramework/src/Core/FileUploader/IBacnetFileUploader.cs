/*
 * Reads a file of a given type and instance from a device, up to a maximum size, and reports
 * through a callback.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    interface IBacnetFileUploader
    {
        void UploadFile(BacnetDevice device, string fileType, uint fileInstanceId, uint maxFileSizeToRead, Action<UploadFileResult> callBack);
    }
}
