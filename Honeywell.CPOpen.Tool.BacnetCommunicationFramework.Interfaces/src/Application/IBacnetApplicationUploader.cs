/*
 * Declares uploading an application from a BACnet device into a local folder under a file-size
 * limit, reporting the outcome through an UploadAppResult callback.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application
{
    public interface IBacnetApplicationUploader
    {
        void UploadApplication(BacnetDevice device, string controllerName, string password, string pathToStore, int maxFileSize, Action<UploadAppResult> callbAction);
    }
}
