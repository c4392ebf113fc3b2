using System;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Downloads applications through the BACnet handler and finds or unmaps the project's controllers for it.
    /// </summary>
    public class ApplicationDownloaderCoordinator : IApplicationDownloaderCoordinator
    {
        private readonly IApplicationDownloaderBacnetHandler _applicationDownloaderBacnetHandler;

        private readonly IControllerService _controllerService;

        /// <summary>
        /// Takes the download handler and the controller service; the download handler finds the device itself, so
        /// the discovery handler 006 hands in is not needed.
        /// </summary>
        public ApplicationDownloaderCoordinator(IApplicationDownloaderBacnetHandler applicationDownloaderBacnetHandler,
            IDeviceDiscoveryBacnetHandler deviceDiscoveryBacnetHandler, IControllerService controllerService)
        {
            _applicationDownloaderBacnetHandler = applicationDownloaderBacnetHandler;
            _controllerService = controllerService;
        }

        public void Download(int deviceInstanceId, string applicationBinariesPath, string password, Action<FileProgressData> progress, Action<FileDownloadResult> completed)
        {
            _applicationDownloaderBacnetHandler.Download((uint)deviceInstanceId, applicationBinariesPath, password, progress, completed);
        }

        public int GetControllerWithMatchingUniqueId(string uniqueId)
        {
            var controller = _controllerService.GetFiltered(new ControllerSearchParameters()).FirstOrDefault(x => x.UniqueId == uniqueId);
            return controller == null ? 0 : controller.Id;
        }

        public void ResetMappedDeviceInstance(int controllerId)
        {
            _controllerService.UnmapController(controllerId, false);
        }
    }
}
