/*
 * Describes one property read from or written to a device: its identity, owning object, value
 * text, flags and any error returned. The constructor starts ArrayIndex at -1 rather than 0, so
 * index 0 stays a distinct value.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class BacnetProperty
    {
        public BacnetProperty()
        {
            this.ArrayIndex = -1;
        }

        #region "Public Properties"

        public string Name { get; set; }

        public string Value { get; set; }

        public uint PropertyId { get; set; }

        public BacnetObjectType ParentBacnetObjectType { get; set; }

        public uint ParentObjectInstanceId { get; set; }

        public int ArrayIndex { get; set; }

        public bool IsVolatile { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsFilled { get; set; }

        public uint ObjectId { get; set; }

        public uint ErrorClass { get; set; }

        public uint ErrorCode { get; set; }

        public bool IsError
        {
            get
            {
                // A nonzero value in either field counts as an error: class 0 with code 31 gives
                // true, while both 0 give false.
                return ErrorClass != 0 || ErrorCode != 0;
            }
        }

        #endregion
    }
}
