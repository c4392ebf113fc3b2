/*
 * Writes BACnet property values by sending one WriteProperty request per property through the
 * stack wrapper. For each property, GetRequestTokens builds a request bag with a time-stamped
 * token and registers it with the callback invoker for the write response. It then looks up the
 * property's application data type, encodes the string value to bytes, sends the request, and
 * stores the returned id on the token. GetEncodedData picks the byte encoding by data type: it
 * handles the numeric, boolean, null and enumerated types itself and hands the rest to
 * ApplicationDatatypeDeformater.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.WriteBacnetProperty
{
    public class BacnetPropertyWriter : IBacnetPropertyWriter
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        private readonly IBacnetRequestCallbackInvoker _bacnetRequestCallbackInvoker;

        public BacnetPropertyWriter(IBacnetStackWrapper bacnetStackWrapper, IBacnetRequestCallbackInvoker bacnetRequestCallbackInvoker)
        {
            _bacnetRequestCallbackInvoker = bacnetRequestCallbackInvoker;
            _bacnetStackWrapper = bacnetStackWrapper;
        }

        /// <summary>
        /// The bag is registered before sending, and the returned id is stored on the token
        /// whatever its value; there is no retry and no removal of the bag here.
        /// </summary>
        public void GetRequestTokens(BacnetDevice deviceToSendRequest, IEnumerable<BacnetProperty> propertiesToWrite, BacnetReadWriteRequest readWriteRequest)
        {
            var applicationDataTypeFetcher = new ApplicationDataTypeFetcher();
            // Passed by ref and declared outside the loop, so whatever DecodeDataType leaves in it
            // for one property is what it receives for the next.
            var arrayable = false;

            foreach (var bacnetProperty in propertiesToWrite)
            {
                var bacnetRequestBag = new BacnetRequestBag();
                bacnetRequestBag.BacnetReadWriteRequest = readWriteRequest;
                var sBacnetRequestToken = new BacnetRequestToken
                {
                    TimeStamp = System.DateTime.Now.TimeOfDay
                };
                bacnetRequestBag.BacnetRequestToken = sBacnetRequestToken;

                _bacnetRequestCallbackInvoker.CallbackWhenWriteResponseIsAvailable(bacnetRequestBag);

                var objectId = BitOperationsHelper.GetObjectId(bacnetProperty.ParentBacnetObjectType,
                    bacnetProperty.ParentObjectInstanceId);
                var dataTypeId = applicationDataTypeFetcher.DecodeDataType((long)bacnetProperty.ParentBacnetObjectType, bacnetProperty.PropertyId, ref arrayable, bacnetProperty.Value);
                var encodedData = GetEncodedData(dataTypeId, bacnetProperty.Value);
                var requestId = _bacnetStackWrapper.SendWritePropertyRequest(deviceToSendRequest, objectId,
                    bacnetProperty.PropertyId, bacnetProperty.ArrayIndex, (uint)dataTypeId, encodedData);

                sBacnetRequestToken.RequestId=requestId;


            }

        }

        private static IEnumerable<byte> GetEncodedData(ApplicationDatatypes dataTypeId,string value)
        {
          
            switch (dataTypeId)
            {
                case ApplicationDatatypes.AdtReal:
                    {
                        // Parsing uses the current culture, so "21.5" is read as 21.5 under a
                        // culture with a dot separator but differently under one that uses a
                        // comma; BitConverter emits the bytes in the machine's byte order.
                        return BitConverter.GetBytes(float.Parse(value, CultureInfo.CurrentCulture));
                    }
                case ApplicationDatatypes.AdtInteger:
                    {
                        // Parsing as double and casting truncates toward zero, so "3.9" becomes 3
                        // and "-3.9" becomes -3, sent as four bytes.
                        var valueToSend = (int)Double.Parse(value, CultureInfo.CurrentCulture);
                        return BitConverter.GetBytes(valueToSend);
                    }
                case ApplicationDatatypes.AdtUnsigned:
                    {
                        var valueToSend = (uint)Double.Parse(value, CultureInfo.CurrentCulture);
                        return BitConverter.GetBytes(valueToSend);
                    }
                case ApplicationDatatypes.AdtObjectId:
                    {
                        var valueToSend = (uint)Double.Parse(value, CultureInfo.CurrentCulture);
                        return BitConverter.GetBytes(valueToSend);
                    }
                case ApplicationDatatypes.AdtBoolean:
                    {
                        // Only "true" in any letter case or exactly "1" yields 0x01; any other
                        // text, such as "0" or "yes", yields 0x00.
                        if (value.ToUpper() == "TRUE" || value=="1")
                        {
                            return new List<byte> { 0x01 };
                        }
                        else
                        {
                            return new List<byte> { 0x00 };
                        }
                    }
                 case ApplicationDatatypes.AdtNull:
                    {
                        // The value is ignored and a single zero byte is sent.
                        return new List<byte> { 0x00 };
                    }
                case ApplicationDatatypes.AdtEnumerated:
                    {
                        var valueToSend = (int) Double.Parse(value, CultureInfo.CurrentCulture);
                        // Convert.ToByte throws OverflowException outside 0 to 255, so "300" fails
                        // here, while "3.7" becomes 3 before the conversion.
                        return new List<byte> { Convert.ToByte(valueToSend) };
                    }
                default:
                    {
                        var applicationDatatypeDeformater = new ApplicationDatatypeDeformater();
                        // Types the deformatter does not support are encoded as an empty byte
                        // list, which is still passed to the send call.
                        return applicationDatatypeDeformater.DoesSupport(dataTypeId) ? applicationDatatypeDeformater.Deformat(value, dataTypeId) : new List<byte>();
                    }
            }
        }
    }
}
