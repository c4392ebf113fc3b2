using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    /// <summary>
    /// Accessed by TaskAppUploader to store the application files
    /// </summary>
    internal class ApplicationUploadStore
    {
        /// <summary>
        /// Holds the files still waiting; the selected file has already been taken off the queue.
        /// </summary>
        private Queue<FileUploadData> _fileList;
        public Action<UploadAppResult> CallbAction { get; private set; }

        public int MaxFileSize { get; private set; }

        public FileUploadData SelectedFileForUpload { get; private set; }

        public BacnetDevice Device { get; set; }

        public bool AllFilesUploaded { get; private set; }
        /// <summary>
        /// Replaces any earlier queue; files must hold at least one entry, since the first dequeue
        /// throws on an empty queue.
        /// </summary>
        public void SetData(IEnumerable<FileUploadData> files, int maxFileSize ,Action<UploadAppResult> callAction, BacnetDevice device)
        {
            CallbAction = callAction;
            MaxFileSize = maxFileSize;
            Device = device;
            _fileList = new Queue<FileUploadData>();
            foreach (var file in files)
            {
                _fileList.Enqueue(file);
            }

            // Set the first file as the the selected file
            SelectedFileForUpload = _fileList.Dequeue();
        }
        /// <summary>
        /// succeeds the selected file and selects the next one
        /// </summary>
        public void FileUploadSuccessfull()
        {
            // Succeed the previous selected file.
            SelectedFileForUpload.StoreFile();
            if (_fileList.Count > 0)
            {
                // Set the first file as the the selected file
                SelectedFileForUpload = _fileList.Dequeue();
            }
            else
            {
                AllFilesUploaded = true;
            }
        }
    }
}
