using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Interfaces.Common.BinaryDataProcessors
{
    /// <summary>
    /// This interface is responsible for persisting a given structure to a binary file
    /// </summary>
    public interface IBinaryFiller : IDisposable
    {
        /// <summary>
        /// Persists the given structure to a binary file by using the supplied binary writer.
        /// </summary>
        /// <typeparam name="T">The type of the structure to persist</typeparam>
        /// <param name="structureToFill">The structure that needs to be persisted</param>
        /// <param name="binaryWriter">The writer that allows to write the data to a file.</param>
        /// <param name="listOfStructureConstitutingUnion">All the structures that form union</param>
        /// <param name="endianType">The endian type (Little endian or big endian)</param>
        void Fill<T>(T structureToFill, IBinaryWrite binaryWriter, IList<IList<Type>> listOfStructureConstitutingUnion, EndianType endianType);
    }
}
