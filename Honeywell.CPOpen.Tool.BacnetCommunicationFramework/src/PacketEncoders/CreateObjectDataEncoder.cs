using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    /// <summary>
    /// Encodes the initial property values of a CreateObject request with ByteEncoder, field by
    /// field in PropertyOder order.
    /// </summary>
    public class CreateObjectDataEncoder : ICreateObjectDataEncoder
    {
        /// <summary>
        /// The bytes of the data object's ordered fields.
        /// </summary>
        public byte[] EncodeData<T>(T data)
        {
            return new ByteEncoder().GetBytes(data);
        }
    }
}
