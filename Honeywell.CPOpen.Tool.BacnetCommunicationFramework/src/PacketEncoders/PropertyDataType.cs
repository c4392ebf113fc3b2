/*
 * Lists two property data types: a single byte or a byte array.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public enum PropertyDataType
    {
        Byte,
        ByteArray
    }
}
