/*
 * Lists the configuration files for a device instance, given a binary path, as controller file
 * info entries.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader {
    interface IApplicationConfigurationHelper {
        IList<ControllerFileInfo> GetConfigurationFiles(uint deviceInstance, string binaryPath);
    }
}
