/*
 * Decodes a read-property-multiple answer into UnformattedBacnetPropertyData items, each holding
 * either a decoded value or an error class and code. After skipping three leading bytes it walks
 * the buffer: it picks up an object identifier when one starts, then reads a property identifier,
 * an optional array index, and either a value block or an error block. Value blocks are handed to
 * the base class DecodeAnyDataType. Most unexpected bytes end the walk and return the items
 * gathered so far.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    internal class ReadPropertyMultipleResponseDecodeCoordinator : ReadPropertyResponseDecodeCoordinatorBase
    {
        #region Overrides

        protected override IEnumerable<UnformattedBacnetPropertyData> DoSpecificDecode(BacnetDevice device, byte[] buffer,
            long length)
        {
            var allData = new List<UnformattedBacnetPropertyData>();
            BacnetByteData data = new BacnetByteData(buffer);
            data.device = device;
            data.MoveToNextByte();
            data.MoveToNextByte();
            data.MoveToNextByte();
            // Kept across loop passes, so a property with no new 0x0C object identifier in front
            // of it belongs to the last object read; it stays 0 if the buffer never names one.
            uint objectId = 0;

            while (data.NextSeekIndex < length)
            {
                UnformattedBacnetPropertyData unformattedBacnetPropertyData = new UnformattedBacnetPropertyData();

                if (data.GetByte == 0x0C)
                {
                    objectId = BacnetDataDecodeHelper.DecodeUnsignedWord(data);
                    //After the object identifier the opening tag 1E follows
                    if (data.GetByteAndMoveNext() != 0x1E)
                    {
                        break;
                    }
                }

                unformattedBacnetPropertyData.ObjectId = objectId;
                // A property identifier must come next; any other byte stops decoding and keeps
                // what was collected.
                if ((data.GetByte & 0xF0) != 0x20)
                {
                    break;
                }
                unformattedBacnetPropertyData.PropertyId = BacnetDataDecodeHelper.DecodeUnsignedWord(data);
                // The index is decoded only when the next byte's upper nibble is 0x30 (for example
                // 0x39 followed by the index); otherwise -1 marks the whole property.
                unformattedBacnetPropertyData.ArrayIndex = ((data.GetByte & 0xF0) != 0x30) ? -1 : (int)BacnetDataDecodeHelper.DecodeUnsignedWord(data);

                // If the buffer ends right after the identifiers, this item is left out.
                if (data.NextSeekIndex >= length) break;

                if (data.GetByte == 0x4E)
                {
                    data.MoveToNextByte();

                    // The value is decoded up to the 0x4F closing tag; a negative result returns
                    // the earlier items and drops this one.
                    if (DecodeAnyDataType(data, (int)length - 1, 0x4F, unformattedBacnetPropertyData) < 0)
                    {
                        return allData;
                    }

                    allData.Add(unformattedBacnetPropertyData);

                    if (data.IsReadCompletely())
                    {
                        break;
                    }

                    if (data.GetByteAndMoveNext() != 0x4F)
                    {
                        break;
                    }
                }
                else if (data.GetByte == 0x5E)
                {
                    data.MoveToNextByte();
                    // Error blocks are read as the class first, then the code, both decoded as
                    // enums.
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtError;
                    unformattedBacnetPropertyData.ErrorClass = BacnetDataDecodeHelper.DecodeEnum(data);
                    unformattedBacnetPropertyData.ErrorCode = (int)BacnetDataDecodeHelper.DecodeEnum(data);
                    allData.Add(unformattedBacnetPropertyData);
                    if (data.GetByteAndMoveNext() != 0x5F)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }

                // An optional 0x1F ends the current object's list; consuming it lets the next pass
                // see a new 0x0C.
                if (data.GetByte == 0x1F)
                {
                    data.MoveToNextByte();
                }
            }

            return allData;
        }

        #endregion

        #region Public Methods and Operators

        public override bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.ReadMultiple;
        }

        #endregion
    }
}
