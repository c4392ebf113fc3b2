/*
 * Holds the object id, initial property count and raw bytes for creating an object.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate
{
    public class CreatObjectParams
    {
        public uint ObjectId { get; set; }
        public uint NoOfInitialProperties { get; set; }
        public byte[] DataBytes { get; set; }
    }
}
