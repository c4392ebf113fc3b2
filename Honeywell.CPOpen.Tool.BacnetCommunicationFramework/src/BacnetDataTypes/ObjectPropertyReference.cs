/*
 * Plain settable ints for object, property, array index, list element and device. EventParameter
 * holds two of these.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class ObjectPropertyReference
    {
        public int Objid { get; set; }
        public int Propid { get; set; }
        public int Arrayindex { get; set; }
        public int Listelement { get; set; }
        public int DeviceId { get; set; }
    }
}
