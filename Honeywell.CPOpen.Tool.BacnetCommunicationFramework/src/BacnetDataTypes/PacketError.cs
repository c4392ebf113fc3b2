/*
 * Integer result codes: zero for no error, and -1 to -19 for named request and reply failures such
 * as an unknown device, a message that is too long, or an invalid tag in a reply. A further code,
 * -45, marks a data type whose decoding is not supported. Because these are const ints, their
 * values are copied into calling code at compile time.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes {
    static class PacketError {

        public const int fre_noerror = 0;
        public const int frce_unknowndevice = -1;
        public const int frce_nobufferavailable = -2;
        public const int frce_stringtoolong = -3;
        public const int frce_invalidselectionlogic = -4;
        public const int frce_needcriteriaandreferences = -5;
        public const int frce_invaliddatatype = -6;
        public const int frce_invalidcomparison = -7;
        public const int frce_invalidtimestamptype = -8;
        public const int frce_messagetoolong = -9;
        public const int frce_failedonatleastoneport = -10;
        public const int frce_nofreeclientinvokeids = -11;
        public const int frce_targetcantreceivesegmented = -12;
        public const int frce_nofreetsms = -13;
        public const int frce_invalidfileaccessmethod = -14;
        public const int frce_invalidrecordcount = -15;
        public const int frce_propertyisnotalist = -16;
        public const int frce_invalidtaginreply = -17;
        public const int frce_invalidarraysize = -18;
        public const int frce_initiationdisabled = -19;
        public const int AdtDecodingNotSupported = -45;
    }
}
