/*
 * Declares encoding a value of type T into bytes.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IPrivateTransferDataEncoder
    {
        IEnumerable<byte> Encode<T>(T value);
    }
}
