/*
 * Describes one property entry for object creation: a property id as a byte array, an application
 * data type byte and a value as a byte array. The attributes give each member its position and
 * kind for both byte writing and byte reading, in the order id, type, value.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    internal class BacnetCreatObjectData
    {
        /// <summary>
        ///  property identifier
        /// </summary>
        [PropertyOder(0, DataType.ByteArray)]
        [ByteRead(PropertyDataType.ByteArray, 0)]
        public byte[] PropertyId { get; set; }

        /// <summary>
        /// application data type
        /// </summary>
        [PropertyOder(1, DataType.Byte)]
        [ByteRead(PropertyDataType.Byte, 1)]
        public byte ApplicationDataType { get; set; }

        /// <summary>
        /// property value
        /// </summary>
        [PropertyOder(2, DataType.ByteArray)]
        [ByteRead(PropertyDataType.ByteArray, 2)]
        public byte[] Data { get; set; }
    }
}
