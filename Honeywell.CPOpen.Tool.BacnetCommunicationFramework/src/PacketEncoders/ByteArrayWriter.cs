/*
 * Writes a value cast to byte[] to the IWriter supplied through SetWriter, which must be called
 * before WriteData.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    internal class ByteArrayWriter : IPropDataTypeWriter
    {
        private IWriter _writer;

        public void WriteData(object value)
        {
            _writer.Write((byte[])value);
        }

        public void SetWriter(IWriter writer)
        {
            _writer = writer;
        }
    }
}
