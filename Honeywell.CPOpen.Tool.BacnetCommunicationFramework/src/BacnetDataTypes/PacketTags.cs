/*
 * Byte tag values, in hex and decimal, that mark the start and end of the value, error and
 * property data blocks. Others mark the object identifier and array index fields in Rp and Rpm
 * packets. Decoders compare raw bytes against these.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes {
    static class PacketTags {
        public const int RpStartTag = 0x3E;
        public const int RpEndTag = 0x3F;

        public const int RpArrayIndexTag = 0x20;
        public const int ObjectIdStartTag = 196;
        public const int StartTagRpmStartTag = 32;
        public const int RpmObjectIdentifierTag = 12;
        public const int RpmArrayIndexTag = 48;
        public const int RpmErrorStartTag = 94;
        public const int RpmPropertyDataStartTag = 78;
        public const int RpmErrorEndTag = 95;
        public const int RpmPropertyEndTag = 79;
    }
}
