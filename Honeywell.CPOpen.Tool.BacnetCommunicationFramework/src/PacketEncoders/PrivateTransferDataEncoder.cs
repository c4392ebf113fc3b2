using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    /// <summary>
    /// Encodes private transfer parameters as BACnet application-tagged values: the counterpart of
    /// PrivateTransferDataDecoder, for the same two types.
    /// </summary>
    public class PrivateTransferDataEncoder : IPrivateTransferDataEncoder
    {
        private const byte UnsignedTagWithLength4 = 0x24;

        private const byte RealTagWithLength4 = 0x44;

        private readonly IDictionary<Type, Func<object, IEnumerable<byte>>> _typeToEncoderMap;

        /// <summary>
        /// Knows uint and float; any other type throws KeyNotFoundException.
        /// </summary>
        public PrivateTransferDataEncoder()
        {
            _typeToEncoderMap = new Dictionary<Type, Func<object, IEnumerable<byte>>>
            {
                { typeof(uint), value => Encode(UnsignedTagWithLength4, BitConverter.GetBytes((uint)value)) },
                { typeof(float), value => Encode(RealTagWithLength4, BitConverter.GetBytes((float)value)) }
            };
        }

        /// <summary>
        /// The tag byte, then the value's four bytes, most significant first.
        /// </summary>
        public IEnumerable<byte> Encode<T>(T value)
        {
            return _typeToEncoderMap[typeof(T)].Invoke(value);
        }

        private static IEnumerable<byte> Encode(byte tag, byte[] value)
        {
            var bytes = BitConverter.IsLittleEndian ? value.Reverse() : value;
            return new[] { tag }.Concat(bytes).ToList();
        }
    }
}
