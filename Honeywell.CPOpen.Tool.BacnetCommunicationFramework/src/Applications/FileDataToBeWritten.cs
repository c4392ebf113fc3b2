/*
 * Loads a whole local file into memory and hands it out in fixed-size chunks for writing, tracking
 * how many bytes are done and where the next chunk comes from and goes to. The expected order is
 * InitializeFileReadWrite, then SetBufferLength, which allocates the chunk buffer, then
 * SetBeginningOfFilePosition. After that, repeat InitializeNextWrite and WriteSuccessFull until
 * IsWriteComplete.
 */
using System;
using System.IO;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    public class FileDataToBeWritten
    {
        public byte[] FileDataBytes { get; private set; }
        public UInt32 TotalLength { get; private set; }
        public byte[] ChunkToWriteBytes { get; private set; }
        public UInt32 LengthWritten { get; private set; }
        public UInt32 SourceIndex { get; private set; }
        public UInt32 DestinationIndex { get; private set; }

        /// <summary>
        /// The default of 400 applies until SetBufferLength replaces it, but ChunkToWriteBytes
        /// stays null until that call.
        /// </summary>
        private UInt32 _bufferLength = 400;

        public bool IsWriteComplete
        {
            get
            {
                return this.LengthWritten == this.TotalLength;
            }
        }

        public UInt32 LengthToWrite 
        {
            get 
            {
                // For example, with TotalLength 1000 and BufferLength 400, this returns 400, then
                // 400, then at LengthWritten 800 it returns 1000 - 800 = 200.
                if (this.LengthWritten + this.BufferLength >= this.TotalLength)
                {
                    return this.TotalLength - this.LengthWritten;
                }

                return this.BufferLength;
            }
        }

        public UInt32 BufferLength 
        {
            get
            {
                return _bufferLength;
            }
            set
            {
                _bufferLength = value;
            }
        }

        public void InitializeFileReadWrite(string filePath)
        {
            FileDataBytes = File.ReadAllBytes(filePath);
            TotalLength = (uint)FileDataBytes.Length;
            SourceIndex = 0;
            DestinationIndex = 0;
            LengthWritten = 0;
        }

        public void SetBeginningOfFilePosition(int destinationIndex)
        {
            // Convert.ToUInt32 throws OverflowException for a negative index.
            this.DestinationIndex = Convert.ToUInt32(destinationIndex);
        }

        public void SetBufferLength(int maxSizeToDownload)
        {
            this.BufferLength = (UInt32)(maxSizeToDownload);
            ChunkToWriteBytes = new Byte[this.BufferLength];
        }

        public void InitializeNextWrite()
        {
            // Fills only the first LengthToWrite bytes of the chunk, so on a short final chunk the
            // tail keeps bytes from the previous copy.
            Array.Copy(this.FileDataBytes, SourceIndex, this.ChunkToWriteBytes, 0, LengthToWrite);
        }

        public void WriteSuccessFull(UInt32 lengthWritten)
        {
            this.LengthWritten += lengthWritten;
            this.SourceIndex += this.BufferLength;
            this.DestinationIndex += this.BufferLength;
        }
    }
}
