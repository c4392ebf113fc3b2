/*
 * Tracks one chunked file read: the bytes gathered so far, the offset of the next read, and the
 * size of that next chunk, capped by the limit given at construction.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader
{
    internal class UploadedFileData
    {
        private readonly uint _maxFileSizeCanBeRead;

        public UploadedFileData(uint fileSizeToRead)
        {
            _maxFileSizeCanBeRead = fileSizeToRead;
            StartIndexToRead = 0;
            DataBytes = new List<byte>();
        }

        public string FileType { get; set; }

        public List<byte> DataBytes { get; private set; }
        public uint FileInstance { get; set; }
        public uint TotalFileSize { get; set; }
        public uint StartIndexToRead { get; set; }
        public Action<UploadFileResult> CallBack { get; set; }

        /// <summary>
        /// Returns the smaller of the remaining bytes and the cap; TotalFileSize 1000,
        /// StartIndexToRead 800 and cap 400 give 200. The unsigned subtraction relies on
        /// StartIndexToRead never exceeding TotalFileSize.
        /// </summary>
        public uint FileSizeToRead
        {
            get
            {
                var temp = TotalFileSize - StartIndexToRead;
                if (temp < _maxFileSizeCanBeRead)
                {
                    return temp;
                }
                return _maxFileSizeCanBeRead;
            }
        }

        public BacnetDevice Device { get; set; }

        public void ReadComplete(byte[] bytes)
        {
            DataBytes.AddRange(bytes);
            StartIndexToRead += (uint)bytes.Length;
            // Clamping keeps StartIndexToRead within TotalFileSize when more bytes arrive than
            // expected, so the subtraction in FileSizeToRead cannot wrap.
            if (StartIndexToRead > TotalFileSize)
            {
                StartIndexToRead = TotalFileSize;
            }

        }
    }
}
