/*
 * Runs an application binary download to a controller from the presentation layer.
 * PrepareDownloadAsync may show a setup dialog, writes the chosen values as device properties over
 * BACnet and waits for WritePropertyCallback, with which it shares the completion, success and
 * pending-count fields. Download then hands the transfer to the coordinator, whose progress and
 * status reports pass through DownloadProgress and DownloadStatus into two queued processors.
 * Those processors forward each item to the callbacks the caller gave to Download, and progress is
 * thinned to ten-percent steps before it is queued.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
    using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces.UI;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using TimeProvider = Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.TimeProvider;

    public class ApplicationDownloaderPresenter : IApplicationDownloaderPresenter
    {
        private readonly IApplicationDownloaderCoordinator _applicationDownloaderCoordinator;

        private IAsynchronousBacnetRequestSender _asynchronousBacnetRequestSender;

        /// <summary>
        /// Receives rounded progress items from DownloadProgress; its registered action
        /// ProcessDownloadProgress forwards them to the caller's progress callback.
        /// </summary>
        private IQueuedProcessor<FileProgressData> _fileProgressQueue;

        /// <summary>
        /// Receives status items from DownloadStatus; its registered action ProcessDownloadStatus
        /// forwards them to the caller's status callback.
        /// </summary>
        private IQueuedProcessor<FileDownloadResult> _fileDownloadResultQueue; 

        /// <summary>
        /// Stored by Download and read when queued items are processed, so a later Download call
        /// replaces the target of reports still waiting in the queue.
        /// </summary>
        private Action<FileProgressData> _applicationDownloadProgressCallback;
        
        private Action<FileDownloadResult> _applicationDownloadStatusCallback;
        
        private object _lockObject = new object();
        
        private bool _propertyWriteCompleted;
        
        private bool _propertyWriteSuccessfull;

        /// <summary>
        /// Set to the number of properties before the write request is sent and decremented once
        /// per callback; completion is flagged when it reaches zero or below.
        /// </summary>
        private int _propertyWritesPending;

        /// <summary>
        /// Last reported rounded percentage; -1 means nothing has been reported yet, so the first
        /// report of a run, even 0, always differs and is queued.
        /// </summary>
        internal int downloadPercentage = -1;

        /// <summary>
        /// Resolves the coordinator and BACnet sender from the container, then creates both queues
        /// and registers their processing actions, so reports can be forwarded as soon as a
        /// download starts.
        /// </summary>
        public ApplicationDownloaderPresenter(IQueuedProcessorfactory queuedProcessorfactory)
        {
            _applicationDownloaderCoordinator =
                InversionOfControlWrapper.GetInstance()
                    .Create<IApplicationDownloaderCoordinator>();
            _asynchronousBacnetRequestSender =
                InversionOfControlWrapper.GetInstance()
                    .Create<IAsynchronousBacnetRequestSender>();
            _fileProgressQueue = queuedProcessorfactory.Create<FileProgressData>();
            _fileProgressQueue.AddActionToPerform(ProcessDownloadProgress);
            _fileDownloadResultQueue = queuedProcessorfactory.Create<FileDownloadResult>();
            _fileDownloadResultQueue.AddActionToPerform(ProcessDownloadStatus);
        }

        public async Task<PrepareDownloadResult> PrepareDownloadAsync(ControllerViewModel controllerViewModel, IApplicationDownloadSetupDialogBuilder dialogBuilder)
        {
            // Reset before the request is sent so a callback from this write cannot be lost;
            // success starts true and is only ever cleared by the callback.
            _propertyWriteCompleted = false;
            _propertyWriteSuccessfull = true;

            PrepareDownloadResult result = new PrepareDownloadResult();
            var dialog = dialogBuilder.SetControllertTypeId(controllerViewModel.ControllerTypeId)
                .SetTitle("Download binaries")
                .SetCancelTitle("Cancel")
                .SetConfirmTitle("Continue").Dialog;

            // A null dialog from the builder means this controller type has no setup properties,
            // so the download can go ahead at once.
            if (dialog == null)
            {
                result.Status = PrepareDownloadResultStatus.Success;
                return result; // no property setup needed
            }

            var properties = await dialog.ShowForResult();

            // A null property set from the dialog means the user cancelled it.
            if (properties == null)
            {
                result.Status = PrepareDownloadResultStatus.Canceled;
                return result; // property setup was cancelled, no download should occur
            }
            
            BacnetDevice device = _asynchronousBacnetRequestSender.GetDevice((uint)controllerViewModel.InstanceNumber);

            if (device == null)
            {
                result.Status = PrepareDownloadResultStatus.Failure;
                result.FailureReason = "Unable to access device";
                return result;
            }
            
            // Only boolean values are carried through: true becomes "1", while false and any
            // non-boolean value both become "0". Each property is written to the device object
            // whose instance number matches the controller.
            var requestPropertiesToWrite = properties.Select(prop => new BacnetProperty()
                                                                         {
                                                                             PropertyId = prop.Id.ToUInt(),
                                                                             ParentBacnetObjectType = BacnetObjectType.Device,
                                                                             ParentObjectInstanceId = (uint) controllerViewModel.InstanceNumber,
                                                                             Value = prop.Value is bool ? ((bool) prop.Value ? "1" : "0") : "0"
                                                                         });

            BacnetReadWriteRequest request = new BacnetReadWriteRequest()
            {
                DeviceToSendRequest = device,
                RequestedPropertiesToWrite = requestPropertiesToWrite.ToArray(),
                Callback = WritePropertyCallback
            };
            // Counted before sending because WritePropertyCallback decrements this count and may
            // run as soon as the request is out.
            _propertyWritesPending = request.RequestedPropertiesToWrite.Count();

            _asynchronousBacnetRequestSender.SendWritePropertyRequest(request);
            
            // Checks the completion flag every 100 ms on its own task and returns the success flag
            // once the callback has set completion.
            Task<bool> writeTask = new Task<bool>(() =>
            {
                while (!_propertyWriteCompleted)
                {
                    System.Threading.Tasks.Task.Delay(100).Wait(); 
                }

                return _propertyWriteSuccessfull;
            });

            writeTask.Start();

            // For example, three properties with one error reply give three decrements to zero,
            // completion true and success false, so the result is Failure with the message below.
            result.Status = (await writeTask) ? PrepareDownloadResultStatus.Success : PrepareDownloadResultStatus.Failure;

            if (result.Status == PrepareDownloadResultStatus.Failure)
            {
                result.FailureReason = "An error occured during the properties write";
            }

            return result;
        }

        internal void WritePropertyCallback(BacnetReadWriteRequestCallBackData bacnetReadWriteRequestCallBackData)
        {
            WriteResult result = new WriteResult();

            // Each property is written by a request of its own, which calls back once; the write
            // counts as successful only if no property failed.
            if (bacnetReadWriteRequestCallBackData.BacnetProperties.Any(p => p.IsError))
            {
                _propertyWriteSuccessfull = false;
            }

            // Set last, after the success flag and once every property has answered, so the
            // polling loop reads the final result once it stops.
            if (System.Threading.Interlocked.Decrement(ref _propertyWritesPending) <= 0)
            {
                _propertyWriteCompleted = true;
            }
        }
        
        public void Download(
            int deviceInstanceId,
            string applicationBinariesPath,
            string password,
            Action<FileProgressData> applicationDownloadProgressCallback,
            Action<FileDownloadResult> applicationDownloadStatusCallback)
        {
            // Reset so the first progress report of this download is queued even if the previous
            // run stopped below 100.
            downloadPercentage = -1;
            _applicationDownloadProgressCallback = applicationDownloadProgressCallback;
            _applicationDownloadStatusCallback = applicationDownloadStatusCallback;

            try
            {
                // The coordinator reports through DownloadProgress and DownloadStatus, which queue
                // the data rather than calling the stored callbacks directly.
                _applicationDownloaderCoordinator.Download(
                    deviceInstanceId,
                    applicationBinariesPath,
                    password,
                    DownloadProgress,
                    DownloadStatus);
            }
            catch (BaseException basExc)
            {
                // Exceptions of the application's own BaseException type pass up unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is logged as fatal with message, stack trace and current
                // time, then rethrown as a BaseException carrying a user-facing message.
                Logger.Fatal("Exception", () =>
                {
                    return string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message, ex.StackTrace, TimeProvider.GetCurrentTime());
                });

                throw new BaseException(ex.Message, ex.InnerException, "Failed to download binaries.Try again later.");
            }
        }

        /// <summary>
        /// Get command controller with matching UniqueId
        /// </summary>
        public int GetControllerWithMatchingUniqueId(string uniqueId)
        {
            // Null or empty ids return 0 without asking the coordinator.
            if (string.IsNullOrEmpty(uniqueId))
            {
                return 0;
            }

            return _applicationDownloaderCoordinator.GetControllerWithMatchingUniqueId(uniqueId);
        }

        /// <summary>
        /// Resets the mapped device instance.
        /// </summary>
        /// <param name="controllerId">The controller id.</param>
        public void ResetMappedDeviceInstance(int controllerId)
        {
            _applicationDownloaderCoordinator.ResetMappedDeviceInstance(controllerId);
        }

        /// <summary>
        /// Rounds progress to the nearest ten and queues a copy only when that step changes, e.g.
        /// 47 becomes 4.7, rounds to 5 and gives 50; 48 then gives 50 again and is dropped.
        /// </summary>
        internal void DownloadProgress(FileProgressData file)
        {
            decimal roundOffTo = 10;
            
            // Math.Round on a decimal rounds halves to even, so 45 gives 4.5, rounds to 4 and
            // reports 40, while 55 reports 60.
            var actualPercenage = TypeCast.ToInt(Math.Round(file.PercentageDownloaded / roundOffTo) * roundOffTo);
            if (downloadPercentage != actualPercenage)
            {
                downloadPercentage = actualPercenage;
                file.PercentageDownloadedRoundOff = downloadPercentage;
                // Resetting after 100 lets a following download report 0 again even without a new
                // Download call.
                if (downloadPercentage == 100)
                {
                    downloadPercentage = -1;
                }

                _fileProgressQueue.AddDataItemtoQueue(file);
            }
        }

        private void ProcessDownloadProgress(FileProgressData file)
        {
            if (_applicationDownloadProgressCallback != null)
            {
                _applicationDownloadProgressCallback(file);
            }
        }

        /// <summary>
        /// Status reports are queued without filtering, so each one reaches the caller's status
        /// callback.
        /// </summary>
        private void DownloadStatus(FileDownloadResult file)
        {
            _fileDownloadResultQueue.AddDataItemtoQueue(file);
        }

        private void ProcessDownloadStatus(FileDownloadResult file)
        {
            if (_applicationDownloadStatusCallback != null)
            {
                _applicationDownloadStatusCallback(file);
            }
        }
    }
}
