/*
 * Decodes a read-property answer into a list holding one UnformattedBacnetPropertyData, or returns
 * null when the answer cannot be used. An error answer yields a single error item. Otherwise it
 * reads the object and property identifiers, an optional array index, and a value enclosed by
 * 0x3E/0x3F, which is decoded through the base class DecodeAnyDataType.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;
using Honeywell.CPOpen.Tool.ICS.Core;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public class ReadPropertyResponseDecodeCoordinator : ReadPropertyResponseDecodeCoordinatorBase
    {
        #region Overrides
        protected override IEnumerable<UnformattedBacnetPropertyData> DoSpecificDecode(BacnetDevice device, byte[] buffer,
            long length)
        {
            BacnetByteData data = new BacnetByteData(buffer);
            data.device = device;
            // Three leading bytes are skipped, so the cursor starts at the fourth byte; buffer[0]
            // is still inspected directly for the error check below.
            data.MoveToNextByte();
            data.MoveToNextByte();
            data.MoveToNextByte();

            // -1 (the whole property) unless the answer names an array index.
            UnformattedBacnetPropertyData unformattedBacnetPropertyData = new UnformattedBacnetPropertyData { ArrayIndex = -1 };

            // An Error PDU (50 id 0C) carries the error class and code.
            if (buffer[0] >> 4 == 5)
            {
                // Object initializers run left to right, so the error class is read before the
                // error code.
                return new List<UnformattedBacnetPropertyData> { new UnformattedBacnetPropertyData { ApplicationDataType = ApplicationDatatypes.AdtError, ErrorClass = BacnetDataDecodeHelper.DecodeEnum(data), ErrorCode = (int)BacnetDataDecodeHelper.DecodeEnum(data) } };
            }

            int segment = BitOperationsHelper.GetUpperNibbleInPlace(data.GetByte);

            // A nonzero result here returns null instead of an item.
            if (segment != 0)
            {
                return null;
            }

            unformattedBacnetPropertyData.ObjectId = BacnetDataDecodeHelper.DecodeUnsignedWord(data);
            unformattedBacnetPropertyData.PropertyId = BacnetDataDecodeHelper.DecodeUnsignedWord(data);
            
            if (BitOperationsHelper.GetUpperNibbleInPlace(data.GetByte) == 0x20)
            {
                unformattedBacnetPropertyData.ArrayIndex = (int)BacnetDataDecodeHelper.DecodeUnsignedWord(data);
            }
            // If no 0x3E follows, the item is returned with its identifiers only and no value; a
            // failed value decode returns null.
            if (data.GetByte == 0x3E)
            {
                data.MoveToNextByte();
                if (DecodeAnyDataType(data, (int)length, 0x3F, unformattedBacnetPropertyData) < 0)
                {
                    return null;
                }
            }
            return new List<UnformattedBacnetPropertyData> { unformattedBacnetPropertyData };
        }
        #endregion

        public override bool DoesSupport(ResponseType responseType)
        {
            return responseType == ResponseType.Read;
        }
    }
}
