namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    using System.IO;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;

    /// <summary>
    ///     The file data to write.
    /// </summary>
    internal class FileDataToWrite
    {
        #region Fields

        /// <summary>
        ///     The buffer length.
        /// </summary>
        private uint _bufferLength = 400;

        #endregion

        #region Public Properties

        /// <summary>
        ///     The file data bytes.
        /// </summary>
        public byte[] FileDataBytes
        {
            get; private set;
        }

        /// <summary>
        ///     The total length.
        /// </summary>
        public uint TotalLength
        {
            get; private set;
        }

        /// <summary>
        ///     The chunk to write bytes.
        /// </summary>
        public byte[] ChunkToWriteBytes
        {
            get; private set;
        }

        /// <summary>
        ///     The length written.
        /// </summary>
        public uint LengthWritten
        {
            get; private set;
        }

        /// <summary>
        ///     The source index.
        /// </summary>
        public uint SourceIndex
        {
            get; private set;
        }

        /// <summary>
        ///     The is write complete.
        /// </summary>
        public bool IsWriteComplete
        {
            get
            {
                // Write is complete only when LengthWritten exactly equals TotalLength; an empty
                // file is complete as soon as SetData runs.
                return this.LengthWritten == this.TotalLength;
            }
        }

        /// <summary>
        ///     The length to write.
        /// </summary>
        public uint LengthToWrite
        {
            get
            {
                // The last chunk is shortened to what is left. For example, with a total of 1000
                // and a buffer of 440, the chunks are 440, 440 and 120.
                if (this.LengthWritten + this.BufferLength >= this.TotalLength)
                {
                    return this.TotalLength - this.LengthWritten;
                }

                return this.BufferLength;
            }
        }

        /// <summary>
        ///     The buffer length.
        /// </summary>
        public uint BufferLength
        {
            get
            {
                return this._bufferLength;
            }

            set
            {
                this._bufferLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the file write delay.
        /// </summary>
        public FileWriteDelay FileWriteDelay
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Sets data to download
        /// </summary>
        /// <param name="filePath">
        /// The file path.
        /// </param>
        /// <param name="maxSizeToDownload">
        /// The max size to download.
        /// </param>
        /// <param name="fileWriteDelay">
        /// The file Write Delay.
        /// </param>
        public void SetData(string filePath, int maxSizeToDownload, FileWriteDelay fileWriteDelay)
        {
            // The whole file is read into memory; the chunk buffer is sized once to the full
            // buffer length.
            this.BufferLength = (uint)maxSizeToDownload;
            this.FileDataBytes = File.ReadAllBytes(filePath);
            this.TotalLength = (uint)this.FileDataBytes.Length;
            this.ChunkToWriteBytes = new byte[this.BufferLength];
            this.SourceIndex = 0;
            this.LengthWritten = 0;
            this.FileWriteDelay = fileWriteDelay;
        }

        /// <summary>
        /// Prepares for next chunk of file to write
        /// </summary>
        public void InitializeNextWrite()
        {
            // The first LengthToWrite bytes of ChunkToWriteBytes are filled; on a short last chunk
            // the rest of the buffer keeps bytes from the previous write.
            System.Array.Copy(
                this.FileDataBytes, 
                this.SourceIndex, 
                this.ChunkToWriteBytes, 
                0, 
                this.LengthToWrite);
        }

        /// <summary>
        /// The write success full.
        /// </summary>
        /// <param name="lengthWritten">
        /// The length written.
        /// </param>
        public void WriteSuccessFull(uint lengthWritten)
        {
            this.LengthWritten += lengthWritten;
            // SourceIndex always moves by a full buffer length, whatever the reported length, so
            // it stays in step only while every chunk before the last is written whole.
            this.SourceIndex += this.BufferLength;
        }

        #endregion
    }

}
