namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using System;

    using BacnetCommunicationFramework.Interfaces.Application;

    /// <summary>
    /// The request file data.
    /// </summary>
    internal class RequestFileData
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the device instance.
        /// </summary>
        public uint DeviceInstance { get; set; }

        /// <summary>
        /// Gets or sets the file instance.
        /// </summary>
        public uint FileInstance { get; set; }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the file data to write.
        /// </summary>
        public FileDataToWrite FileDataToWrite { get; set; }

        /// <summary>
        /// The call back for file download complete.
        /// </summary>
        public Action<FileDownloadResult> CallBackForFileDownloadComplete;

        #endregion
    }

}
