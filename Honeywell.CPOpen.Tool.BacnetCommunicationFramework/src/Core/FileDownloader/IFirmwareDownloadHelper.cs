using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader {
    /// <summary>
    /// Both methods return file lists for one device instance. Unitary controllers use a separate
    /// lookup.
    /// </summary>
    interface IFirmwareDownloadHelper {

        /// <summary>
        /// Gets Firmware file as Controller file instance.
        /// </summary>
        /// <param name="deviceInstance"></param>
        /// <returns></returns>
        IList<ControllerFileInfo> GetFirmwareFile(uint deviceInstance);

        /// <summary>
        /// Gets Firmware file for unitary controller as Controller file instance.
        /// </summary>
        /// <param name="deviceInstance"></param>
        /// <returns></returns>
        IList<ControllerFileInfo> GetFirmwareFileForUnitary(uint deviceInstance);

    }
}
