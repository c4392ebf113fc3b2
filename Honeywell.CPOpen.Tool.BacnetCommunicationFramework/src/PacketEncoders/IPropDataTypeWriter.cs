/*
 * Declares a property value writer that writes through the IWriter given to SetWriter.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    public interface IPropDataTypeWriter
    {
        void WriteData(object value);
        void SetWriter(IWriter writer);
    }
}
