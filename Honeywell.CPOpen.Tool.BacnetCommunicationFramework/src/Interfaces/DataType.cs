/*
 * Internal kinds of value: single byte, byte array, unsigned integer, float or class.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal enum DataType
    {
        Byte,
        ByteArray,
        Uint,
        Float,
        Class,

    }
}
