namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    /// <summary>
    /// The object delete result.
    /// </summary>
    public class ObjectDeleteResult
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
    }
}
