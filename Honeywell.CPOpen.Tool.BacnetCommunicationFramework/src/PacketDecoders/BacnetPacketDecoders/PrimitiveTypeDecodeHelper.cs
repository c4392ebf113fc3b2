using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
{
    /// <summary>
    /// This class will provide the method calls to decode packets containing fixed length data types.
    /// It is using Decoder method delegate and return the errocode on any failure.
    /// It is also doing a number of checks on the packet itself to ensure that the packet type is as expected.
    /// </summary>
    internal class PrimitiveTypeDecodeHelper
    {
        private readonly Dictionary<ApplicationDatatypes, DecoderInfo> _appDataTypesToDecoderMapper;

        internal PrimitiveTypeDecodeHelper()
        {
            this._appDataTypesToDecoderMapper = new Dictionary<ApplicationDatatypes, DecoderInfo>();
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtBoolean, FillBool, typeof(bool));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtNull, FillNull, typeof(string));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtUnsigned, FillUnsigned, typeof(uint));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtInteger, FillInteger, typeof(int));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtReal, FillReal, typeof(decimal));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtEnumerated, FillEnum, typeof(uint));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtObjectId, FillObjectId, typeof(uint));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtDouble, FillDouble, typeof(double));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtDate, FillDate, typeof(Date));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtTime, FillTime, typeof(Time));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtCharString, FillCharString, typeof(string));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtBitString, FillBitString, typeof(string));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtOctetString, FillOctString, typeof(string));
            this.FillTypeInfoToMapper(ApplicationDatatypes.AdtAnyPrimitive, this.FillAnyPrimitive, typeof(string));
        }

        internal bool IsAdtDataTypeSupported(ApplicationDatatypes applicationDatatype)
        {
            return this._appDataTypesToDecoderMapper.ContainsKey(applicationDatatype);            
        }

        internal int DecodeData(BacnetByteData bacnetByteData, UnformattedBacnetPropertyData unformattedBacnetPropertyData, int length)
        {
            if ((bacnetByteData.GetByte & 0x07) > 0x05)
            {
                return -17;
            }

            var applicationDatatype = (ApplicationDatatypes)BitOperationsHelper.GetIntValueFromMsb(bacnetByteData.GetByte);
            unformattedBacnetPropertyData.ApplicationDataType = applicationDatatype;
            var decoderInfo = this._appDataTypesToDecoderMapper[applicationDatatype];
            var decoderDependency = new DecoderMethodDependency { BanetByteData = bacnetByteData, Length = length };
            int returnCode = decoderInfo.DecodeMethod(decoderDependency, unformattedBacnetPropertyData);
            if (returnCode < 0)
            {
                return returnCode;
            }

            unformattedBacnetPropertyData.PropertyDataType = decoderInfo.DecodedDataType;
            return returnCode;
        }

        /// <summary>
        /// Decode the character string and return the ascii string
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillCharString(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeCharacterString(0, methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes the time from the packet.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure</returns>
        static int FillTime(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0xB4)
            {
                return -17;
            }

            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeTimeString(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes the date from the packet.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure 
        /// </returns>
        static int FillDate(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0xA4)
            {
                return -17;
            }

            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeDateString(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// this function can handle numbers upto 64 bits signed
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillDouble(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if ((methodDependency.BanetByteData.GetByte != 0x55)
                && (methodDependency.BanetByteData.GetByteAndMoveNext() != 0x08))
            {
                return -1;
            }

            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeSignedDouble(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes the object id  
        /// this is unsigned value but is right justified in the last 22 bits.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success, otherwise the expected tag value </returns>
        static int FillObjectId(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0xC4)
            {
                return 0xC4;
            }

            return FillUnsigned(methodDependency, unformattedBacnetPropertyData);
        }

        /// <summary>
        /// decodes enum's
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillEnum(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            return FillUnsigned(methodDependency, unformattedBacnetPropertyData);
        }

        /// <summary>
        /// decodes float
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillReal(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0x44)
            {
                return -17;
            }

            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeReal(methodDependency.BanetByteData);
            return 0;
        }

        int FillAnyPrimitive(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0x44)
            {
                return -17;
            }

            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeReal(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes integer from byte buffer. this should not be called for BACnet context specific signed int.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillInteger(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeInt(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes unsigned contents from the buffer. 
        /// it can handle upto 32 unsigned bits.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillUnsigned(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeUint(methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// decodes null.
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillNull(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.Data = null;
            methodDependency.BanetByteData.MoveToNextByte();
            return 0;
        }

        /// <summary>
        /// this fills the bool value of the code and return status code
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillBool(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            if (methodDependency.BanetByteData.GetByte != 0x10
                && methodDependency.BanetByteData.GetByte != 0x11)
            {
                return -1;
            }

            bool value = BacnetDataDecodeHelper.DecodeBool(methodDependency.BanetByteData);
            unformattedBacnetPropertyData.Data = value;
            return 0;
        }

        /// <summary>
        /// this function decodes the octet string from the incoming buffer
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillOctString(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            int seekIndex = methodDependency.BanetByteData.NextSeekIndex;
            int length = BacnetDataDecodeHelper.DecodeLength(methodDependency.BanetByteData);
            // The cursor is rewound so the octet string decoder can read the tag and length again
            // itself.
            methodDependency.BanetByteData.NextSeekIndex = seekIndex;
            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeOctetString(length, methodDependency.BanetByteData);
            return 0;
        }

        /// <summary>
        /// this function decodes the bit string and provides the information in the string
        /// </summary>
        /// <param name="methodDependency">marks the buffer position to use </param>
        /// <param name="unformattedBacnetPropertyData">formatted bacnet property data.</param>
        /// <returns>0 on success and negative on failure </returns>
        static int FillBitString(DecoderMethodDependency methodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.Data = BacnetDataDecodeHelper.DecodeBitString(0, methodDependency.BanetByteData);
            return 0;
        }

        void FillTypeInfoToMapper(ApplicationDatatypes applicationDatatypes, Func<DecoderMethodDependency, UnformattedBacnetPropertyData, int> decodeMethod, Type decodedDataType)
        {
            var decoderInfo = new DecoderInfo
                                  {
                                      DecodedDataType = decodedDataType,
                                      DecodeMethod = decodeMethod
                                  };
            this._appDataTypesToDecoderMapper.Add(applicationDatatypes, decoderInfo);
        }
    }
}
