namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

    /// <summary>
    /// The read range result.
    /// </summary>
    public class ReadRangeResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether is success full.
        /// </summary>
        public bool IsSuccessFull
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public uint ErrorCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the error class.
        /// </summary>
        public uint ErrorClass
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public BacnetProperty Data
        {
            get;
            set;
        }
    }
}
