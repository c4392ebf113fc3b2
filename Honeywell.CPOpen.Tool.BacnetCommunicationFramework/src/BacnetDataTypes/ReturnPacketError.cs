/*
 * Holds the same zero and -1 to -19 codes as PacketError under Pascal-case names, without the -45
 * decoding code. The two classes are separate constants that agree only because the numbers are
 * written the same, so a code added or changed in one does not appear in the other.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes {
    static class ReturnPacketError {
        public const int FreNoerror = 0;
        public const int FrceUnknowndevice = -1;
        public const int FrceNobufferavailable = -2;
        public const int FrceStringtoolong = -3;
        public const int FrceInvalidselectionlogic = -4;
        public const int FrceNeedcriteriaandreferences = -5;
        public const int FrceInvaliddatatype = -6;
        public const int FrceInvalidcomparison = -7;
        public const int FrceInvalidtimestamptype = -8;
        public const int FrceMessagetoolong = -9;
        public const int FrceFailedonatleastoneport = -10;
        public const int FrceNofreeclientinvokeids = -11;
        public const int FrceTargetcantreceivesegmented = -12;
        public const int FrceNofreetsms = -13;
        public const int FrceInvalidfileaccessmethod = -14;
        public const int FrceInvalidrecordcount = -15;
        public const int FrcePropertyisnotalist = -16;
        public const int FrceInvalidtaginreply = -17;
        public const int FrceInvalidarraysize = -18;
        public const int FrceInitiationdisabled = -19;
    }
}
