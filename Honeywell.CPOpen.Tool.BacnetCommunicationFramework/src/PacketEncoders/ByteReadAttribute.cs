using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    /// <summary>
    /// Marks how a field is read back from bytes: as one byte or a byte array, at a position.
    /// An annotation only; ByteEncoder orders the fields by PropertyOderAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class ByteReadAttribute : Attribute
    {
        /// <summary>
        /// Records the field's kind and position.
        /// </summary>
        public ByteReadAttribute(PropertyDataType dataType, int sequence)
        {
            DataType = dataType;
            Sequence = sequence;
        }

        /// <summary>
        /// One byte or a byte array.
        /// </summary>
        public PropertyDataType DataType { get; private set; }

        /// <summary>
        /// Position of the field in the structure.
        /// </summary>
        public int Sequence { get; private set; }
    }
}
