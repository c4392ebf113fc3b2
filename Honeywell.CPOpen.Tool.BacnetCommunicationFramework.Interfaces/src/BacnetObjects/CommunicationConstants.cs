/*
 * Shared constants and enums: delimiter strings for RPM requests, a sentinel for no index,
 * segmentation modes and byte order.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public static class CommunicationConstants
    {
        public const string EndForRpmRequestProperty = ";";
        public const string SeperatorForRpmRequest = ",";
        /// <summary>
        /// A negative sentinel meaning no index is given.
        /// </summary>
        public const int NoIndex = -1;
    }

    public enum MessageSegmentation
    {
        Both = 0,
        Transmit = 1,
        Receive = 2,
        None = 3
    }

    public enum Endian
    {
        BigEndian = 0,
        LittleEndian = 1
    }
}
