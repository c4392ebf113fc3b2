using System;

namespace Honeywell.CPOpen.Interfaces.Common.BinaryDataProcessors
{
    /// <summary>
    /// This interface allows to write data to an underlying file.
    /// </summary>
    public interface IBinaryWrite : IDisposable
    {
        /// <summary>
        /// Writes the given single byte to the file
        /// </summary>
        /// <param name="data">The byte to write</param>
        void Write(byte data);

        /// <summary>
        /// Writes the given array of bytes to the given file
        /// </summary>
        /// <param name="data">The array of bytes to write</param>
        void Write(byte[] data);

        /// <summary>
        /// Writes the given unsinged int to the given file
        /// </summary>
        /// <param name="data">The unsigned int to write to the given file</param>
        void Write(uint data);
        
        /// <summary>
        /// Writes the given unsinged short to the given file
        /// </summary>
        /// <param name="data">The given unsigned short to write to the given file</param>
        void Write(ushort data);

        /// <summary>
        /// Writes the given int to the given file
        /// </summary>
        /// <param name="data">The given int to write to the given file</param>
        void Write(int data);
        
        /// <summary>
        /// Writes the given float to the given file
        /// </summary>
        /// <param name="data">The given float to write to the given file</param>
        void Write(float data);
        
        /// <summary>
        /// Writes the given short to the given file
        /// </summary>
        /// <param name="data">The given short to write to the given file</param>
        void Write(short data);
    }
}
