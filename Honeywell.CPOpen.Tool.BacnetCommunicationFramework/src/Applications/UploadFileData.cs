/*
 * Tracks a chunked file read: the total size, the next start index, a per-read cap and the bytes
 * gathered so far. Initialize must run before ReadComplete, because it creates the DataBytes list.
 * FileSizeToRead gives the size of the next chunk, and ReadComplete appends the bytes received and
 * advances the start index.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications
{
    internal class UploadFileData
    {
        /// <summary>
        /// Per-read cap; while it is 0, as after Initialize, FileSizeToRead returns 0.
        /// </summary>
        private uint _maxFileSizeCanBeRead;

        public void Initialize()
        {
            _maxFileSizeCanBeRead = default(uint);
            StartIndexToRead = (default(uint));
            DataBytes = new List<byte>();
            FileInstance = default(uint);
            TotalFileSize = default(uint);
            SizeRead = default(int);
        }

        public void SetMaxFileSizeThatCanBeRead(uint maxFileSizeCanBeRead)
        {
            _maxFileSizeCanBeRead = maxFileSizeCanBeRead;
        }

        public void SetStartPositionToRead(uint startIndex)
        {
            StartIndexToRead = startIndex;
        }

        public string FileType { get; set; }
        public List<byte> DataBytes
        {
            get; private set; }

        public uint FileInstance { get; set; }

        public uint TotalFileSize { get; set; }

        public uint StartIndexToRead { get; set; }

        public int SizeRead { get; set; }

        public BacnetDevice Device { get; set; }
        /// <summary>
        /// Smaller of remaining bytes and the cap, e.g. total 1000, start 800, cap 480 gives 200;
        /// start 0 gives 480.
        /// </summary>
        public uint FileSizeToRead
        {
            get
            {
                // Unsigned subtraction; it stays valid only while StartIndexToRead is at most
                // TotalFileSize, which ReadComplete enforces.
                var sizeToRead = TotalFileSize - StartIndexToRead;
                if (sizeToRead < _maxFileSizeCanBeRead)
                    return (sizeToRead);

                return _maxFileSizeCanBeRead;

            }
        }

        public void ReadComplete(byte[] bytes)
        {
            DataBytes.AddRange(bytes);
            // Advances by the count of bytes received, which may be fewer than requested.
            StartIndexToRead += (uint)bytes.Length;
            // Length of the latest chunk only, not a running total.
            SizeRead = bytes.Length;
            // Clamping keeps the start from passing the total, so the remaining size in
            // FileSizeToRead cannot wrap.
            if (StartIndexToRead > TotalFileSize)
                StartIndexToRead = TotalFileSize;
        }
    }
}
