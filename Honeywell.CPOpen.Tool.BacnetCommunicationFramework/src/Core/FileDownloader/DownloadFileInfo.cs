namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

    /// <summary>
    ///     The download file info.
    /// </summary>
    internal class DownloadFileInfo
    {
        /// <summary>
        ///     Gets or sets the path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        ///     Gets or sets the instance id.
        /// </summary>
        public uint InstanceId { get; set; }

        /// <summary>
        ///     Gets or sets the type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        ///     Gets or sets the file write delay.
        /// </summary>
        public FileWriteDelay FileWriteDelay
        {
            get;
            set;
        }
    }
}
