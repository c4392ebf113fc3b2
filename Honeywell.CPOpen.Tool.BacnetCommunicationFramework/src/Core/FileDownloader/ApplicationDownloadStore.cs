/*
 * Holds the state of one application download: the device, the size limit, and a queue of folder
 * files paired with controller File objects, with one file selected at a time. The five-argument
 * SetData fills the queue and selects the first file. SelectNextFile then advances through the
 * queue. Once the queue is empty, the next call sets IsAllFileDownloadComplete and leaves the last
 * file selected.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using System.Collections.Generic;
    using System.IO;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

    internal class ApplicationDownloadStore
    {
        private readonly Queue<DownloadFileInfo> _filesToDownload;

        public DownloadFileInfo SelectedFileToDownload { get; private set; }

        public uint DeviceInstance { get; private set; }

        public bool IsAllFileDownloadComplete { get; set; }

        public int MaxSizeToDownload { get; private set; }
        
        public int FileWriteDelayInMiliSeconds;

        public string BinaryPath = string.Empty;

        public ApplicationDownloadStore()
        {
            _filesToDownload = new Queue<DownloadFileInfo>();
        }

        /// <summary>
        /// Records settings only; the queue stays empty and no file is selected.
        /// </summary>
        public void SetData(string binaryPath, uint deviceInstance, int apduSize, int fileWriteDelayInMiliSeconds)
        {
            DeviceInstance = deviceInstance;
            MaxSizeToDownload = apduSize;
            FileWriteDelayInMiliSeconds = fileWriteDelayInMiliSeconds;
            BinaryPath = binaryPath;
        }

        public void SetData(string binaryPath, uint deviceInstance, ControllerFileInfo[] filesinController, int apduSize, int fileWriteDelayInMiliSeconds)
        {
            DeviceInstance = deviceInstance;
            // Searches only the folder's top level.
            string[] fileList = Directory.GetFiles(binaryPath);
            
            foreach (ControllerFileInfo controllerFileInfo in filesinController)
            {
                string fileName = string.Empty;
                // Takes the first folder file whose extension, without the dot, equals the
                // controller file's Type exactly; e.g. Type "bin" matches "app.bin" but not
                // "app.BIN".
                foreach (string file in fileList)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Extension))
                    {
                        string fileExtension = fileInfo.Extension.Replace(".", "");
                        if (controllerFileInfo.Type == fileExtension)
                        {
                            fileName = file;
                            break;
                        }
                    }
                }

                // Skips controller files that have no matching folder file.
                if (fileName != string.Empty)
                {
                    var fileInfo = new DownloadFileInfo()
                    {
                        InstanceId = controllerFileInfo.Instance,
                        Path = fileName,
                        Type = controllerFileInfo.Type,
                        FileWriteDelay = new FileWriteDelay(fileWriteDelayInMiliSeconds)
                       
                    };
                    _filesToDownload.Enqueue(fileInfo);
                }
            }

            // Throws InvalidOperationException when no controller file matched, since the queue is
            // empty. This overload sets neither BinaryPath nor FileWriteDelayInMiliSeconds; each
            // queued file carries its own FileWriteDelay.
            SelectedFileToDownload = _filesToDownload.Dequeue();
            MaxSizeToDownload = apduSize;
        }

        public void SelectNextFile()
        {
            if (_filesToDownload.Count > 0)
            {
                SelectedFileToDownload = _filesToDownload.Dequeue();
            }
            else
            {
                // SelectedFileToDownload stays on the last file dispatched.
                IsAllFileDownloadComplete = true;
            }
        }
    }
}
