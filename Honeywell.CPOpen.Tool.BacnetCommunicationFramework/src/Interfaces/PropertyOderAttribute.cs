using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Property Attribute to represent order of the property 
    /// It can be error code of the protocol messages or ack messages in a request
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, Inherited = false)]
    class PropertyOderAttribute : Attribute
    {
        /// <summary>
        /// Sequence of the property or class in the created structure.
        /// </summary>
        public int Sequence
        {
            get; set;
        }
        /// <summary>
        /// Data type of the property.
        /// </summary>
        public DataType DataType
        {
            get; set;
        }
        /// <summary>
        /// Both values are stored unchanged, and Sequence is not checked for range or duplicates.
        /// Because Inherited is false, subclasses and overriding properties need their own
        /// attribute.
        /// </summary>
        public PropertyOderAttribute(int sequence, DataType byteArray)
        {
            Sequence = sequence;
            DataType = byteArray;
        }
    }
}
