/*
 * Lists error classes as values with the class number in the upper 16 bits and the lower 16 bits
 * zero; for example, RejectReason 0x7ffe0000 is RejectClass 0x7ffe shifted left by 16. The *Class
 * constants hold the bare class numbers.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetErrorClass
    {
        public const uint DeviceError = 0x00000000;
        public const uint ObjectError = 0x00010000;
        public const uint PropertyError = 0x00020000;
        public const uint ResourcesError = 0x00030000;
        public const uint SecurityError = 0x00040000;
        public const uint ServicesError = 0x00050000;
        public const uint VtError = 0x00060000;
        public const uint CommunicationError = 0x00070000;
        public const uint ClientError = 0x7ffd0000;
        public const uint RejectReason = 0x7ffe0000;
        public const uint AbortReason = 0x7fff0000;
        public const uint ClientClass = 0x7ffd;
        public const uint RejectClass = 0x7ffe;
        public const uint AbortClass = 0x7fff;
    }
}
