/*
 * Serializes an object to bytes by reflection. Its public properties are sorted by the Sequence of
 * their PropertyOderAttribute, and each value is written through MemoryBinaryWrite by the
 * attribute's DataType, recursing into properties marked Class.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders
{
    class ByteEncoder
    {
        public byte[] GetBytes<T>(T dataObject)
        {
            return GetByteData(dataObject).ToArray();
        }
        static IEnumerable<byte> GetByteData<T>(T deviceProperties)
        {

            // Uses the runtime type rather than T. Every public property needs
            // PropertyOderAttribute, or the [0] lookup throws.
            var orderedProperties = GetOrderedFields(deviceProperties.GetType());
            MemoryBinaryWrite memoryBinaryWrite = new MemoryBinaryWrite();
            foreach (var orderedProperty in orderedProperties)
            {
                var value = orderedProperty.GetValue(deviceProperties, null);
                // A DataType matching none of the checks below writes nothing. The casts unbox, so
                // a value of another type, such as an int in a Uint property, throws.
                var dataype = ((PropertyOderAttribute)orderedProperty.GetCustomAttributes(typeof(PropertyOderAttribute), true)[0]).DataType;
                if (dataype == DataType.Byte)
                {
                    memoryBinaryWrite.Write((byte)value);
                }
                if (dataype == DataType.ByteArray)
                {
                    memoryBinaryWrite.Write((byte[])value);
                }
                if (dataype == DataType.Uint)
                {
                    memoryBinaryWrite.Write((uint)value);
                }
               
                if (dataype == DataType.Float)
                {
                    memoryBinaryWrite.Write((float)value);
                }
                if (dataype == DataType.Class)
                {
                    // The nested object is serialized whole first, then written through the
                    // byte-array overload.
                    var memberClassByteData = GetByteData(value).ToArray();
                    memoryBinaryWrite.Write(memberClassByteData);
                }
            }

            return memoryBinaryWrite.GetWrittenBytes();
        }
        static IEnumerable<PropertyInfo> GetOrderedFields(Type type)
        {
            // OrderBy is stable, so equal Sequence values keep the order GetProperties returned.
            return type.GetProperties().OrderBy(propertyInfo => ((PropertyOderAttribute)propertyInfo.GetCustomAttributes(typeof(PropertyOderAttribute), true)[0]).Sequence);
        }
    }
}
