/*
 * Shared decoding for read-property and read-property-multiple answers: derived classes walk the
 * packet layout in DoSpecificDecode and pass each value to DecodeAnyDataType. That method works
 * out the object type and expected application data type, may treat an expected array as one
 * unsigned value, and then picks the first registered IBacnetPacketDecoder that accepts the type
 * and array flag. The decoder list, the type fetcher and both exception lists are static, so all
 * instances share them.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    public abstract class ReadPropertyResponseDecodeCoordinatorBase : IReadPropertyResponseDecodeCoordinator
    {
        #region Static Fields
        static IEnumerable<IBacnetPacketDecoder> _dataConvertersList;
        private static ApplicationDataTypeFetcher _applicationDataTypeFetcher;
        private static List<ApplicationDatatypes> _listOfDataTypesDoesNotNeedCorrection;
        private static List<uint> _lisofPropertyTypesDoesNotNeedCorrection;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Constructing any derived instance reassigns every static field, replacing the shared
        /// decoder list and fetcher for existing instances too.
        /// </summary>
        protected ReadPropertyResponseDecodeCoordinatorBase()
        {
            _dataConvertersList = InversionOfControlWrapper.GetInstance().CreateAll<IBacnetPacketDecoder>();
            _applicationDataTypeFetcher = new ApplicationDataTypeFetcher();
            _listOfDataTypesDoesNotNeedCorrection = new List<ApplicationDatatypes>
            {
                ApplicationDatatypes.AdtTimeStamp,
                ApplicationDatatypes.AdtCalendarEntry,
            };
            // Property identifiers that are never switched to a single unsigned value by the array
            // correction below.
            _lisofPropertyTypesDoesNotNeedCorrection = new List<uint>{7u, 39u, 87u};
        }
        #endregion

        #region Public Abstract Methods

        protected abstract IEnumerable<UnformattedBacnetPropertyData> DoSpecificDecode(BacnetDevice device, byte[] buffer,
            long length);

        public abstract bool DoesSupport(ResponseType responseType);

        #endregion

        #region Static Methods
        /// <summary>
        /// Fills ObjectType, ApplicationDataType and IsArray on the item before decoding. It
        /// returns -6 when the expected type is an error, -45 when no decoder accepts it, and
        /// otherwise the decoder's PacketError as an int; callers treat a negative result as
        /// failure.
        /// </summary>
        protected static int DecodeAnyDataType(BacnetByteData data, int length, int endTag,
            UnformattedBacnetPropertyData unformattedBacnetPropertyData)
        {
            unformattedBacnetPropertyData.ObjectType =
                BitOperationsHelper.GetObjectType(unformattedBacnetPropertyData.ObjectId);
            unformattedBacnetPropertyData.IsArray = false;
            // The fetcher reports through this ref argument whether the property is an array.
            var isPropertyArray = unformattedBacnetPropertyData.IsArray;
            unformattedBacnetPropertyData.ApplicationDataType =
                _applicationDataTypeFetcher.DecodeDataType(unformattedBacnetPropertyData.ObjectType,
                    unformattedBacnetPropertyData.PropertyId, ref isPropertyArray);
            unformattedBacnetPropertyData.IsArray = isPropertyArray;

            if (CheckIfNeedsCorrection(unformattedBacnetPropertyData.ApplicationDataType,
                unformattedBacnetPropertyData.PropertyId))
            {
                // Example: for a property the fetcher marks as an array whose current byte is 0x21
                // (upper nibble 2), the value is decoded as one unsigned instead of an array.
                if (isPropertyArray && (data.GetByte >> 4) == 2)
                {
                    // Some controllers return Array Of Unsigned for some BBMD properties where the value is a single unsigned.
                    // Just ignore the array tag here and send the value back
                    unformattedBacnetPropertyData.ApplicationDataType = ApplicationDatatypes.AdtUnsigned;
                    isPropertyArray = false;
                    unformattedBacnetPropertyData.IsArray = false;
                }
            }

            if (unformattedBacnetPropertyData.ApplicationDataType == ApplicationDatatypes.AdtError)
                return -6;
            IBacnetPacketDecoder decoder = GetDecoder(isPropertyArray,
                unformattedBacnetPropertyData.ApplicationDataType);
            if (decoder == null)
            {
                return -45;
            }
            PacketDecodeResult result = decoder.DecodeData(unformattedBacnetPropertyData, data, length);

            return (int)result.PacketError;
        }

        /// <summary>
        /// Returns true unless the data type is a time stamp or calendar entry, or the property
        /// identifier is 7, 39 or 87.
        /// </summary>
        private static bool CheckIfNeedsCorrection(ApplicationDatatypes applicationDataType, uint propertyId)
        {
            if (_listOfDataTypesDoesNotNeedCorrection.Contains(applicationDataType))
            {
                return false;
            }
            if (_lisofPropertyTypesDoesNotNeedCorrection.Contains(propertyId))
            {
                return false;
            }
            return true;
        }

        private static IBacnetPacketDecoder GetDecoder(bool isPropertyArray,
            ApplicationDatatypes applicationDataType)
        {
            // The first match in the order CreateAll returned wins; null when no decoder accepts
            // the type and array flag.
            var decoder = _dataConvertersList.FirstOrDefault(x => x.DoesSupport(applicationDataType, isPropertyArray));
            return decoder;
        }
        #endregion

        public IEnumerable<UnformattedBacnetPropertyData> Decode(byte[] buffer, long length)
        {
            // The overload without a device passes null, so data.device is null during decoding.
            return DoSpecificDecode(null, buffer, length);
        }

        public IEnumerable<UnformattedBacnetPropertyData> Decode(BacnetDevice device, byte[] buffer, long length)
        {
            return DoSpecificDecode(device, buffer, length);
        }
    }
}
