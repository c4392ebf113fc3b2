/*
 * Routes a firmware download to one of two downloaders by the device's maximum accepted APDU
 * length, which is read synchronously before the choice is made. If the device or that property
 * cannot be read, the callback gets a failure result and nothing is downloaded.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    internal class BacnetFirmwareDownloader : IBacnetFirmwareDownloader
    {
        private ISynchronousBasicDeviceDetailsRetriever _synchronousBasicDeviceDetailsRetriever;

        public BacnetFirmwareDownloader(ISynchronousBasicDeviceDetailsRetriever synchronousBasicDeviceDetailsRetriever)
        {
           _synchronousBasicDeviceDetailsRetriever = synchronousBasicDeviceDetailsRetriever;
        }

        public void DownloadBinaries(String binaryPath, UInt32 deviceInstance, Action<FileDownloadResult> callBackMethod, String controllerPassword, Int32 fileWriteDelayInSeconds)
        {
            BacnetDevice device = _synchronousBasicDeviceDetailsRetriever.GetDevice(deviceInstance);
            if (device == null)
            {
                ErrorInvoke(callBackMethod);
                return;
            }

            // The value arrives as a string. If it is not a number, int.Parse below throws
            // FormatException instead of reporting through the callback.
            BacnetProperty apduSizeProperty = _synchronousBasicDeviceDetailsRetriever.GetDeviceProperty(device, BacnetPropertyType.MaxApduLengthAccepted, "APDU Size");
            if (apduSizeProperty == null || apduSizeProperty.Value == null)
            {
                ErrorInvoke(callBackMethod);
                return;
            }

            // A length of at most 500 selects the unitary downloader and anything larger the plant
            // one. For example, "480" goes to unitary and "1476" to plant. The chosen downloader
            // is created from the container on each call and receives every argument unchanged.
            if (int.Parse(apduSizeProperty.Value) <= 500)
            {
                InversionOfControlWrapper.GetInstance().Create<IBacnetFirmwareDownloaderForUnitary>().DownloadBinaries(binaryPath, deviceInstance, callBackMethod, controllerPassword, fileWriteDelayInSeconds);
            }
            else
            {
                InversionOfControlWrapper.GetInstance().Create<IBacnetFirmwareDownloaderForPlant>().DownloadBinaries(binaryPath, deviceInstance, callBackMethod, controllerPassword, fileWriteDelayInSeconds);
            }
        }

        /// <summary>
        /// Both lookup failures produce this same fixed result, with no DeviceInstance set.
        /// </summary>
        private void ErrorInvoke(Action<FileDownloadResult> callBackMethod)
        {
            callBackMethod.Invoke(new FileDownloadResult()
                                  {
                                      IsDownloadComplete = false,
                                      ReasonForFailure = "Could not read firmware file",
                                      FileType = "firmware file"
                                  });
        }
    }
}
