/*
 * Holds a property value still in untyped form as object Data, with its object type and id,
 * property id, array flag and index, application and CLR data types, and an error class and code.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using System;
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class UnformattedBacnetPropertyData
    {
        public bool IsArray { get; set; }
        public object Data { get; set; }

        public long ObjectType { get; set; }

        public uint ObjectId { get; set; }
        public uint PropertyId { get; set; }

        public ApplicationDatatypes ApplicationDataType { get; set; }

        public Type PropertyDataType { get; set; }

        public int ArrayIndex { get; set; }

        public uint ErrorClass { get; set; }

        public int ErrorCode { get; set; }
    }
}
