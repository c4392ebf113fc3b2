 /*
  * Decodes array-valued BACnet properties whose elements are booleans, character strings, unsigned
  * or enumerated values, object ids or reals. The constructor registers a filler function and a
  * result type for each application datatype. DecodeData looks up the filler for the property's
  * type and hands it the shared BacnetByteData cursor and the length limit in a
  * DecoderMethodDependency, then wraps the returned status in a PacketDecodeResult. Each filler
  * walks the cursor element by element until the limit, a closing tag or a type mismatch; for
  * reals and unsigned values it also stops after the first element when a single index was
  * requested. It then stores a typed list in Data.
  */
 namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders
 {
    using System;
    using System.Collections.Generic;
    using BacnetDataTypes;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;

    internal class PrimitiveArrayTypeDecoder : IBacnetPacketDecoder
     {
        /// <summary>
        /// Keyed by application datatype and filled only in the constructor, so the set of
        /// supported types is fixed for each instance.
        /// </summary>
        private readonly Dictionary<ApplicationDatatypes, DecoderInfo> _adtToFillerMapper;
        public bool DoesSupport(ApplicationDatatypes applicationDatatypes, bool isArray)
        {
            // Both conditions must hold: a mapped type read as a scalar is not accepted here.
            return _adtToFillerMapper.ContainsKey(applicationDatatypes) & isArray;
        }

        public PacketDecodeResult DecodeData(UnformattedBacnetPropertyData unformattedBacnetPropertyData, BacnetByteData data, int length)
        {
            // Every filler returns a status, which GetDecodeResult passes back, so a non-zero
            // status reports failure.
            var status = GetDecodeResult(data, unformattedBacnetPropertyData, length);
            return new PacketDecodeResult
            {
                FilledPropertyData = unformattedBacnetPropertyData,
                IsSuccess = status == 0,
                PacketError = status
            };
        }

        private int GetDecodeResult(BacnetByteData bacnetByteData, UnformattedBacnetPropertyData unformattedBacnetPropertyData, int length)
        {
            // The indexer throws for an unmapped type, so DoesSupport must have accepted the type
            // before this runs.
            var decoderInfo = _adtToFillerMapper[unformattedBacnetPropertyData.ApplicationDataType];
            var decoderMethodDependency = new DecoderMethodDependency()
            {
                BanetByteData = bacnetByteData,
                Length = length,
            };
            // The filler advances the shared cursor and fills the property data in place; its
            // return value is the status.
            var status = decoderInfo.DecodeMethod(decoderMethodDependency, unformattedBacnetPropertyData);
            // This is set after the filler runs, so the registered type replaces what the filler
            // wrote: object ids end up as List<uint>, matching their data, even though
            // FillListOfObjectId sets List<uint?>.
            unformattedBacnetPropertyData.PropertyDataType = decoderInfo.DecodedDataType;

            return status;
        }

        private void FillMapper(ApplicationDatatypes adtType, Func<DecoderMethodDependency, UnformattedBacnetPropertyData, int> decodeMethod, Type decodedDataType)
        {
            var decoderInfo = new DecoderInfo
            {
                DecodedDataType = decodedDataType,
                DecodeMethod = decodeMethod
            };
            // Dictionary.Add throws on a duplicate key, so each datatype can be registered only
            // once.
            _adtToFillerMapper.Add(adtType, decoderInfo);
        }

        public PrimitiveArrayTypeDecoder()
        {
            // Six datatypes are registered here, and DoesSupport rejects any type not listed.
            _adtToFillerMapper = new Dictionary<ApplicationDatatypes, DecoderInfo>();
            FillMapper(ApplicationDatatypes.AdtBoolean, FillArrayBool, typeof(List<bool>));
            FillMapper(ApplicationDatatypes.AdtCharString, FillStringList, typeof(List<String>));
            FillMapper(ApplicationDatatypes.AdtUnsigned, FillListOfUnsigned, typeof(List<uint?>));
            // Enumerated values share the unsigned filler and its result type.
            FillMapper(ApplicationDatatypes.AdtEnumerated, FillListOfUnsigned, typeof(List<uint?>));
            FillMapper(ApplicationDatatypes.AdtObjectId, FillListOfObjectId, typeof(List<uint>));
            FillMapper(ApplicationDatatypes.AdtReal, FillListOfReal, typeof(List<double?>));
         }

        /// <summary>
        /// Collects nullable doubles; an element whose high nibble is 0 becomes null and uses one
        /// byte. A real element needs at least four bytes before the limit: with limit 20 and
        /// NextSeekIndex 17, only three remain, so decoding stops and the partial list is kept.
        /// Always returns 0.
        /// </summary>
        private static int FillListOfReal(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            List<double?> listdata = new List<double?>();
            int limit = decoderMethodDependency.Length;
            BacnetByteData bacnetByteData = decoderMethodDependency.BanetByteData;
            while (bacnetByteData.NextSeekIndex < limit)
            {
                double? recordValue;
                if ((bacnetByteData.GetByte >> 4 & 0x0F) == 0)
                {
                    recordValue = null;
                    bacnetByteData.MoveToNextByte();
                }
                else
                {
                    if (limit - bacnetByteData.NextSeekIndex < 4)
                    {
                        break;
                    }
                    if (bacnetByteData.GetByte == 0x4F)
                    {
                        // for integer also invalid condition is zero. it is handled above, since for enclosed type, next element can zero
                        // it should go for registering null. In case of non-zero element, invalid case is 0x4F only, while decoding real type.
                        break;
                    }

                    recordValue = BacnetDataDecodeHelper.DecodeReal(bacnetByteData);
                }

                listdata.Add(recordValue);
                //single index doesn't have another element, so returning the value at first index
                if (unformattedBacnetPropertyData.ArrayIndex != -1)
                {
                    break;
                }
            }

            unformattedBacnetPropertyData.Data = listdata;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<double?>);
            return 0;
        }

        /// <summary>
        /// Unlike the unsigned and real fillers, this has no null handling and no single-index
        /// stop; it reads every element with DecodeUint up to a closing tag or the limit.
        /// </summary>
        private static int FillListOfObjectId(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            List<uint> listdata = new List<uint>();
            int limit = decoderMethodDependency.Length;
            BacnetByteData bacnetByteData = decoderMethodDependency.BanetByteData;
            while (bacnetByteData.NextSeekIndex < limit)
            {
                // A closing tag (0x4F in ReadPropertyMultiple, 0x3F in ReadProperty) ends the list.
                if (bacnetByteData.GetByte == 0x4F || bacnetByteData.GetByte == 0x3F)
                {
                    break;
                }
                // Any other element whose tag does not match the requested type aborts the decode
                // with -17, leaving Data unset.
                if ((bacnetByteData.GetByte >> 4 & 0x0F) != (int)unformattedBacnetPropertyData.ApplicationDataType)
                {
                    return -17;
                }

                listdata.Add(BacnetDataDecodeHelper.DecodeUint(bacnetByteData));
            }

            unformattedBacnetPropertyData.Data = listdata;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<uint?>);
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as FillListOfReal, but the 0x4F check comes before the null
        /// check, and a non-null element needs three bytes before the limit. With limit 10 and
        /// NextSeekIndex 8, only two remain, so the loop stops. Always returns 0.
        /// </summary>
        private static int FillListOfUnsigned(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            List<uint?> listdata = new List<uint?>();
            int limit = decoderMethodDependency.Length;
            BacnetByteData bacnetByteData = decoderMethodDependency.BanetByteData;
            while (bacnetByteData.NextSeekIndex < limit)
            {
                if (bacnetByteData.GetByte == 0x4F)
                {
                    // for unsignrd, also invalid condition is zero. it is handled below, since for enclosed type, next element can zero
                    // it should go for registering null. In case of non-zero element, invalid case is 0x4f only, while decoding unsigned type.
                    break;
                }

                uint? recordValue;
                // A high nibble of 0 marks a null element: only that byte is consumed, so the next
                // element starts at the following byte.
                if ((bacnetByteData.GetByte >> 4 & 0x0F) == 0)
                {
                    recordValue = null;
                    bacnetByteData.MoveToNextByte();
                }
                else
                {
                    if (limit - bacnetByteData.NextSeekIndex < 3)
                    {
                        break;
                    }

                    recordValue = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
                }

                listdata.Add(recordValue);
                //single index doesn't have another element, so returning the value at first index
                if (unformattedBacnetPropertyData.ArrayIndex != -1)
                {
                    break;
                }
            }

            unformattedBacnetPropertyData.Data = listdata;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<uint?>);
            return 0;
        }

        /// <summary>
        /// The closing tag is checked only after a string is added, so when the cursor starts
        /// before the limit, the first element is always read as a string; an empty range gives an
        /// empty list.
        /// </summary>
        private static int FillStringList(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var limit = decoderMethodDependency.Length;
            var stringList = new List<String>();
            while (decoderMethodDependency.BanetByteData.NextSeekIndex < limit)
            {
                int seekIndex = decoderMethodDependency.BanetByteData.NextSeekIndex;
                int dataLength = BacnetDataDecodeHelper.DecodeLength(decoderMethodDependency.BanetByteData);
                // Rewinding undoes what DecodeLength consumed, so DecodeCharacterString reads the
                // same element again from its first byte, with its length already known.
                decoderMethodDependency.BanetByteData.NextSeekIndex = seekIndex;
                string val = BacnetDataDecodeHelper.DecodeCharacterString(dataLength, decoderMethodDependency.BanetByteData);
                stringList.Add(val);
                // A closing tag (0x4F in ReadPropertyMultiple, 0x3F in ReadProperty) ends the
                // string list before the limit is reached.
                if (decoderMethodDependency.BanetByteData.GetByte == 0x4F || decoderMethodDependency.BanetByteData.GetByte == 0x3F)
                {
                    break;
                }
            }

            unformattedBacnetPropertyData.Data = stringList;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<string>);
            return 0;
        }

        /// <summary>
        /// Reads booleans up to a closing tag or the limit. For an element of another type, the
        /// cursor moves one byte past it before -17 is returned, and Data is left unset.
        /// </summary>
        private static int FillArrayBool(DecoderMethodDependency decoderMethodDependency, UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            var limit = decoderMethodDependency.Length;
            bool value;
            var boolList = new List<bool>();
            while (decoderMethodDependency.BanetByteData.NextSeekIndex < limit)
            {
                // A closing tag (0x4F in ReadPropertyMultiple, 0x3F in ReadProperty) ends the list.
                if (decoderMethodDependency.BanetByteData.GetByte == 0x4F || decoderMethodDependency.BanetByteData.GetByte == 0x3F)
                {
                    break;
                }
                if ((decoderMethodDependency.BanetByteData.GetByte >> 4 & 0x0F) != (int)unformattedBacnetPropertyData.ApplicationDataType)
                {
                    decoderMethodDependency.BanetByteData.MoveToNextByte();
                    return -17;
                }

                value = BacnetDataDecodeHelper.DecodeBool(decoderMethodDependency.BanetByteData);
                boolList.Add(value);
            }

            unformattedBacnetPropertyData.Data = boolList;
            unformattedBacnetPropertyData.PropertyDataType = typeof(List<bool>);
            return 0;
        }
     }
 }
