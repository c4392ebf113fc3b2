 /*
  * Decodes a single primitive property value that is not an array by delegating to
  * PrimitiveTypeDecodeHelper, and reports the outcome as a PacketDecodeResult.
  */
 namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
 {
    using BacnetDataTypes;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

    internal class PrimitiveNonArrayDecoder : IBacnetPacketDecoder
     {
        private readonly PrimitiveTypeDecodeHelper _primitiveDataTypeConverter;

        public PrimitiveNonArrayDecoder()
        {
            _primitiveDataTypeConverter = new PrimitiveTypeDecodeHelper();
        }

        public PacketDecodeResult DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, BacnetByteData data, int length)
        {
            // A status of 0 means success; the result also carries the cursor position after
            // decoding, so the caller can continue from there.
            int decodeStatus = GetDecodeData(data, unformattedBacnetPropertyData, length);
            return new PacketDecodeResult
            {
                FilledPropertyData = unformattedBacnetPropertyData,
                IsSuccess = decodeStatus == 0,
                NextSeekIndex = data.NextSeekIndex,
                PacketError = decodeStatus
            };
        }
        public int GetDecodeData(BacnetByteData bacnetByteData, UnformattedBacnetPropertyData unformattedBacnetPropertyData, int length)
        {
            return _primitiveDataTypeConverter.DecodeData(bacnetByteData, unformattedBacnetPropertyData, length);
        }

        public bool DoesSupport(ApplicationDatatypes applicationDatatypes, bool isArray)
        {
            // Arrays are rejected before the helper is asked, so only scalar reads of
            // helper-supported types are accepted.
            return !isArray && _primitiveDataTypeConverter.IsAdtDataTypeSupported(applicationDatatypes);
        }
     }
 }
