/*
 * Decodes a read-range acknowledgment into a list of TrendLogRecord values wrapped in one
 * UnformattedBacnetPropertyData. Decode moves a single BacnetByteData cursor forward. It skips a
 * three-byte header, then reads the object id, the property id, an optional array index, a flags
 * byte and a record count. It then loops once per counted record, reading a date, a time and a
 * tagged value. Structural bytes are compared with expected constants, and a mismatch returns null
 * rather than a partial list. DoesSupport matches ResponseType.ReadRange.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    /// <summary>
    ///     ReadRangeAckDecoder class.
    /// </summary>
    public class ReadRangeAckDecoder : IReadPropertyResponseDecodeCoordinator
    {
        #region IReadPropertyResponseDecodeCoordinator Members

        /// <summary>
        ///     DoesSupport
        /// </summary>
        /// <param name="responseType">The response type.</param>
        /// <returns>bool.</returns>
        public bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.ReadRange;
        }

        /// <summary>
        ///     Decodes the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>IEnumerable&lt;UnformattedBacnetPropertyData&gt;.</returns>
        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            var trendLog = new List<TrendLogRecord>();
            BacnetByteData bacnetByteData = new BacnetByteData(buffer) {NextSeekIndex = 0};
            bacnetByteData.MoveToNextByte(); // 0x30
            bacnetByteData.MoveToNextByte(); // 0x00
            bacnetByteData.MoveToNextByte(); // 0x05
            UnformattedBacnetPropertyData unformattedBacnetPropertyData = new UnformattedBacnetPropertyData();
            // Masking with 0xF8 ignores the low three length bits, so any byte from 0x08 to 0x0F
            // passes the object-id check.
            if ((bacnetByteData.GetByte & 0xF8) != 0x08)
            {
                return null;
            }
            unformattedBacnetPropertyData.ObjectId = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
            if ((bacnetByteData.GetByte & 0xF8) != 0x18)
            {
                return null;
            }
            unformattedBacnetPropertyData.PropertyId = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
            // The array index is optional. It is decoded only for a 0x28-tagged field; otherwise
            // the cursor stays put for the 0x3A check.
            if ((bacnetByteData.GetByte & 0xF8) == 0x28)
            {
                unformattedBacnetPropertyData.ArrayIndex = (int) BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
            }
            if (bacnetByteData.GetByteAndMoveNext() != 0x3A)
            {
                return null;
            }
            if (bacnetByteData.GetByteAndMoveNext() != 0x05)
            {
                return null;
            }
            var data = new TrendLogRecord();
            // One byte is stored as rFlags with no check on its value.
            data.rFlags = bacnetByteData.GetByteAndMoveNext();
            if ((bacnetByteData.GetByte & 0xF8) != 0x48)
            {
                return null;
            }
            // The count decoded here drives the loop. A count of 0 yields an empty trendLog list,
            // not null.
            data.Count = (int) BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);

            int totalCount = data.Count;
            if (bacnetByteData.GetByteAndMoveNext() != 0x5E)
            {
                return null;
            }
            for (int i = 0; i < totalCount; i++)
            {
                // Returns null if the cursor reaches length or the buffer end before all counted
                // records are read. A count larger than the data present therefore never produces
                // a short list.
                if (bacnetByteData.NextSeekIndex >= length || bacnetByteData.NextSeekIndex >= buffer.Length)
                {
                    return null;
                }
                if (bacnetByteData.GetByteAndMoveNext() != 0x0E)
                {
                    return null;
                }
                // This check peeks without moving, so the 0xA4 byte is still under the cursor when
                // DecodeDateString is called. The 0xB4 check before DecodeTimeString works the
                // same way.
                if ((bacnetByteData.GetByte) != 0xA4)
                {
                    return null;
                }
                var ts = new DateTime();
                ts.Date = BacnetDataDecodeHelper.DecodeDateString(bacnetByteData);
                if (bacnetByteData.GetByte != 0xB4)
                {
                    return null;
                }
                ts.Time = BacnetDataDecodeHelper.DecodeTimeString(bacnetByteData);
                data.timestamp = ts;
                if (bacnetByteData.GetByteAndMoveNext() != 0x0F)
                {
                    return null;
                }
                if (bacnetByteData.GetByteAndMoveNext() != 0x1E)
                {
                    return null;
                }
                // The value kind comes from the high nibble of the next byte. For example, 0x44
                // gives 4, which is decoded as an unsigned word with datumtype 5. Nibble 8, or any
                // nibble above 9, matches no case and leaves datum and datumtype at their
                // defaults.
                int tag = (bacnetByteData.GetByte & 0xF0) >> 4;
                switch (tag)
                {
                    case 0: // BIT STRING
                        //Read BitString Data
                        string bitdata = BacnetDataDecodeHelper.DecodeBitString(0, bacnetByteData);
                        // The strings "001" and "000" both map to datumtype 12, "010" maps to 1
                        // and "100" maps to 0. Any other string keeps the default datumtype but is
                        // still stored as datum.
                        if (bitdata == "001")
                        {
                            data.datumtype = 12;
                        }
                        else if (bitdata == "010")
                        {
                            data.datumtype = 1;
                        }
                        else if (bitdata == "100")
                        {
                            data.datumtype = 0;
                        }
                        else if (bitdata == "000")
                        {
                            data.datumtype = 12;
                        }
                        data.datum = bitdata;
                        break;
                    case 1: // Boolean
                        // Only the boolean case steps past its tag byte itself before decoding.
                        bacnetByteData.MoveToNextByte();
                        data.datumtype = 2;
                        data.datum = BacnetDataDecodeHelper.DecodeBool(bacnetByteData);
                        break;
                    case 2: // Float
                        data.datumtype = 3;
                        data.datum = BacnetDataDecodeHelper.DecodeReal(bacnetByteData);
                        break;
                    case 3: // Enumerated
                        data.datumtype = 4;
                        data.datum = BacnetDataDecodeHelper.DecodeEnum(bacnetByteData);
                        break;
                    case 4: // Unsigned int
                        data.datumtype = 5;
                        data.datum = BacnetDataDecodeHelper.DecodeUnsignedWord(bacnetByteData);
                        break;
                    case 5: // Int
                        data.datumtype = 6;
                        data.datum = BacnetDataDecodeHelper.DecodeSignedWord(bacnetByteData);
                        break;
                    case 6: // Bit string
                        //Read BitString Data
                        data.datumtype = 7;
                        data.datum = BacnetDataDecodeHelper.DecodeBitString(0, bacnetByteData);
                        break;
                    case 7: // Null type, no data
                        data.datumtype = 8;
                        data.datum = "NULL";
                        break;
                    case 9: // Time change
                        data.datumtype = 10;
                        data.datum = BacnetDataDecodeHelper.DecodeReal(bacnetByteData);
                        break;
                }
                // Tags other than 0, 6 and 9 are followed by three skipped bytes. This switch
                // therefore decides how far the cursor moves before the trailing byte that ends
                // each record.
                switch (tag)
                {
                    case 0:
                        break;
                    case 6:
                        break;
                    case 9:
                        break;
                    default:
                        bacnetByteData.GetByteAndMoveNext();
                        bacnetByteData.GetByteAndMoveNext();
                        bacnetByteData.GetByteAndMoveNext();
                        break;
                }
                // 0x3F - not needed data
                bacnetByteData.GetByteAndMoveNext();
                trendLog.Add(data);
                // A new record is created after each Add so the list entries do not share one
                // object. As a result, only the first record carries rFlags and Count.
                data = new TrendLogRecord();
            }
            // On success, Data holds the whole list, while PropertyDataType names the record type.
            unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtLogRecord;
            unformattedBacnetPropertyData.PropertyDataType = typeof (TrendLogRecord);
            unformattedBacnetPropertyData.Data = trendLog;
            return new List<UnformattedBacnetPropertyData> {unformattedBacnetPropertyData};
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
