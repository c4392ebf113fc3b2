/*
 * A decoder for particular application data types. Callers ask DoesSupport with the type and array
 * flag before passing raw bytes and a length to DecodeData.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal interface IBacnetPacketDecoder
    {
        bool DoesSupport(ApplicationDatatypes applicationDatatypes, bool isArray);

        PacketDecodeResult DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, BacnetByteData data, int length);
    }
}
