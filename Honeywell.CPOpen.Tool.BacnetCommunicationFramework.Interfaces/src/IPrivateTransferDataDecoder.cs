/*
 * Declares decoding a value of type T from a BacnetByteData cursor.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IPrivateTransferDataDecoder
    {
        T Decode<T>(BacnetByteData data);
    }
}
