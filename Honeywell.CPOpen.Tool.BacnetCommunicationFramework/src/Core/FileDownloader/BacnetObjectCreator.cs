/*
 * Creates and deletes BACnet objects on a device through the stack wrapper, and reports each
 * outcome through a callback stored under the request id the stack returns. CreatObject encodes
 * the initial property values into one byte array, sends it and registers the callback under a
 * shared lock; Delete does the same without property data. Replies arrive as broker events (a
 * create response, an error or ack response, or a timeout), and each handler removes the matching
 * entry before invoking it, so the first event for an id wins and later ones are ignored. Property
 * values are encoded through a per-property-id table built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders.BacnetDataObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader
{
    internal class BacnetObjectCreator : IBacnetObjectCreator
    {
        private readonly IBacnetStackWrapper _bacnetStackWrapper;
        /// <summary>
        /// Pending create callbacks by stack request id; an entry lives from the send until the
        /// first matching create response, error response or timeout.
        /// </summary>
        private readonly Dictionary<int, Action<ObjectCreateResult>> _requestIdMapForCreateObject;
        private IBacnetEventBroker _bacnetEventBroker;
        private readonly IReadPropertyResponseDecodeCoordinator _decoder;
        private readonly ICreateObjectDataEncoder _createObjectDataEncoder;
        /// <summary>
        /// Pending delete callbacks by request id, resolved only by error or ack responses or by
        /// timeouts, since no delete-specific response event is subscribed.
        /// </summary>
        private readonly Dictionary<int, Action<ObjectDeleteResult>> _requestIdMapForDelectObject;
        private IReadPropertyResponseDecodeCoordinator _simpleAckDecoder;
        /// <summary>
        /// Guards both request maps and is shared by the send paths and every reply handler, so
        /// registering an id and resolving it never interleave.
        /// </summary>
        private readonly object _lockForRequestMaps = new object();

        /// <summary>
        /// Maps a property id to the function that turns its string value into bytes; it stays
        /// empty until the first GetByteData call fills it.
        /// </summary>
        readonly IDictionary<uint, Func<CreateObjectData, byte[]>> _propIdEncoders =
                    new Dictionary<uint, Func<CreateObjectData, byte[]>>();

        public BacnetObjectCreator(IBacnetStackWrapper bacnetStackWrapper, IBacnetEventBroker bacnetEventBroker,
            IReadPropertyResponseDecodeCoordinatorFactory readPropertyResponseDecodeCoordinator,
            ICreateObjectDataEncoder createObjectDataEncoder)
        {
            _createObjectDataEncoder = createObjectDataEncoder;
            _bacnetEventBroker = bacnetEventBroker;
            _bacnetStackWrapper = bacnetStackWrapper;
            _requestIdMapForCreateObject = new Dictionary<int, Action<ObjectCreateResult>>();
            _requestIdMapForDelectObject = new Dictionary<int, Action<ObjectDeleteResult>>();

            // These are broker subscriptions that other requesters share, so each handler ignores
            // request ids this instance did not register.
            _bacnetEventBroker.Subscribe<ObjectCreateResponse>(OnCreatResponseAvailable);
            _bacnetEventBroker.Subscribe<RequestTimedOut>(OnRequestTimedOut);
            _bacnetEventBroker.Subscribe<ReadWriteResponse>(OnErrorOccured);
            // Create replies are decoded with the create-object decoder, while error and ack
            // replies use the simple-ack decoder.
            _decoder = readPropertyResponseDecodeCoordinator.Create(ResponseType.CreateObject);
            _simpleAckDecoder = readPropertyResponseDecodeCoordinator.Create(ResponseType.SimpleAckRespone);
        }

        private void OnCreatResponseAvailable(ObjectCreateResponse createResponse)
        {
            Action<ObjectCreateResult> requestIdData;
            // The entry is looked up and removed under the lock that the send holds until the id is
            // stored, and before the callback runs, so each callback fires at most once even if a
            // late error or timeout arrives for the same id.
            lock (_lockForRequestMaps)
            {
                if (!_requestIdMapForCreateObject.TryGetValue(createResponse.RequestId, out requestIdData))
                {
                    return;
                }
                _requestIdMapForCreateObject.Remove(createResponse.RequestId);
            }

            // Decoding runs outside the lock because the entry has already been removed and this
            // call alone owns the callback.
            var decodedData = _decoder.Decode(createResponse.Buffer, createResponse.ResponseLength);

            HandleCreateResponse(decodedData.ToList(), requestIdData);
        }

        private static void HandleCreateResponse(List<UnformattedBacnetPropertyData> unformattedData,
            Action<ObjectCreateResult> requestIdData)
        {
            // Only the first decoded item counts. A null or empty list is reported as a failure
            // with both error fields left at their defaults.
            if (unformattedData != null && unformattedData.Any())
            {
                UnformattedBacnetPropertyData createResult = unformattedData.First();
                if (createResult.ErrorClass == 0
                    && createResult.ErrorCode == 0)
                {
                    var result = new ObjectCreateResult { IsSuccessFull = true };
                    // On success the item's data, rendered as text, must parse as an unsigned
                    // integer; for example "1024" gives created object id 1024, while non-numeric
                    // text makes uint.Parse throw before the callback runs.
                    result.ObjectIdOfCreatedObject = uint.Parse(createResult.Data.ToString());
                    requestIdData.Invoke(result);
                }
                else
                {
                    requestIdData.Invoke(new ObjectCreateResult
                    {
                        IsSuccessFull = false,
                        ErrorClass = createResult.ErrorClass,
                        ErrorCode = (uint)createResult.ErrorCode
                    });
                }
            }
            else
            {
                requestIdData.Invoke(new ObjectCreateResult { IsSuccessFull = false });
            }
        }

        public void CreatObject(BacnetDevice bacnetDevice, uint objectId, IList<BacnetProperty> initialPropertyValues,
            Action<ObjectCreateResult> callBackAction)
        {
            CreatObjectParams creatObjectParams = new CreatObjectParams();

            creatObjectParams.ObjectId = objectId;
            // The count comes from the same list that is encoded next, so it matches the number of
            // property blocks; an empty list sends zero properties and an empty byte array.
            creatObjectParams.NoOfInitialProperties = (uint)initialPropertyValues.Count();
            creatObjectParams.DataBytes = GetEncodedPropertiesData(initialPropertyValues, bacnetDevice);

            // The send and the registration of the callback are one step under the lock that the
            // reply handlers take, so a fast reply finds its entry; Add throws if the stack reuses a
            // live id.
            lock (_lockForRequestMaps)
            {
                int requestId = _bacnetStackWrapper.CreateBacnetObject(bacnetDevice, creatObjectParams);
                _requestIdMapForCreateObject.Add(requestId, callBackAction);
            }
        }

        /// <summary>
        /// A ReadWriteResponse whose id is pending in either map ends that request. It is decoded
        /// with the simple-ack decoder and passed to the same result handlers as a normal reply, so
        /// a zero error class and code still count as success. The callbacks run while the lock is
        /// held.
        /// </summary>
        private void OnErrorOccured(ReadWriteResponse obj)
        {
            int requestId = obj.RequestId;

            lock (_lockForRequestMaps)
            {
                if (_requestIdMapForCreateObject.ContainsKey(requestId))
                {
                    Action<ObjectCreateResult> createObjectCallBack = _requestIdMapForCreateObject[requestId];
                    _requestIdMapForCreateObject.Remove(requestId);
                    var decodedData = _simpleAckDecoder.Decode(obj.Buffer, obj.ResponseLength);
                    HandleCreateResponse(decodedData.ToList(), createObjectCallBack);
                }

                if (_requestIdMapForDelectObject.ContainsKey(requestId))
                {
                    var actionParams = _requestIdMapForDelectObject[requestId];
                    _requestIdMapForDelectObject.Remove(requestId);
                    var rawData = _simpleAckDecoder.Decode(obj.Buffer, obj.ResponseLength);
                    HandleDeletResponse(rawData.ToList(), actionParams);
                }
            }
        }

        /// <summary>
        /// A first item with zero error class and zero error code is a success. Anything else, or
        /// no item at all, is a failure, and no error details are passed on.
        /// </summary>
        private void HandleDeletResponse(List<UnformattedBacnetPropertyData> unformattedData, Action<ObjectDeleteResult> deleteparams)
        {
            if (unformattedData != null && unformattedData.Any())
            {
                UnformattedBacnetPropertyData deleteResult = unformattedData.FirstOrDefault();
                if (deleteResult.ErrorClass == 0
                    && deleteResult.ErrorCode == 0)
                {
                    var result = new ObjectDeleteResult { IsSuccessFull = true };
                    deleteparams.Invoke(result);
                }
                else
                {
                    deleteparams.Invoke(new ObjectDeleteResult { IsSuccessFull = false });
                }
            }
            else
            {
                deleteparams.Invoke(new ObjectDeleteResult { IsSuccessFull = false });
            }
        }

        /// <summary>
        /// A timeout fails whichever pending create or delete owns the id, with no error class or
        /// code set.
        /// </summary>
        private void OnRequestTimedOut(RequestTimedOut obj)
        {
            int requestId = obj.RequestId;

            lock (_lockForRequestMaps)
            {
                if (_requestIdMapForCreateObject.ContainsKey(requestId))
                {
                    var actionParams = _requestIdMapForCreateObject[requestId];
                    _requestIdMapForCreateObject.Remove(requestId);
                    actionParams.Invoke(new ObjectCreateResult { IsSuccessFull = false });
                }

                if (_requestIdMapForDelectObject.ContainsKey(requestId))
                {
                    var actionParams = _requestIdMapForDelectObject[requestId];
                    _requestIdMapForDelectObject.Remove(requestId);
                    actionParams.Invoke(new ObjectDeleteResult { IsSuccessFull = false });
                }
            }
        }

        /// <summary>
        /// The device is named only by its instance number; the send and the storing of the
        /// callback share the lock in the same way as in CreatObject.
        /// </summary>
        public void Delete(uint deviceInstance, uint objectId, Action<ObjectDeleteResult> onObjectDelect)
        {
            lock (_lockForRequestMaps)
            {
                int requestId = _bacnetStackWrapper.DeleteObject(deviceInstance, objectId);
                _requestIdMapForDelectObject.Add(requestId, onObjectDelect);
            }
        }

        /// <summary>
        /// Each property becomes one encoded block, appended in input order. The application data
        /// type comes from the parent object type and the property id, and the value bytes come
        /// from the per-property encoder table.
        /// </summary>
        private byte[] GetEncodedPropertiesData(IEnumerable<BacnetProperty> initialPropertyValues, BacnetDevice bacnetDevice)
        {
            var applicationDataTypeFetcher = new ApplicationDataTypeFetcher();
            List<byte> allData = new List<byte>();

            foreach (var val in initialPropertyValues)
            {
                bool isFail = false;
                var applicationType = (int)applicationDataTypeFetcher.DecodeDataType((int)val.ParentBacnetObjectType, (int)val.PropertyId, ref isFail);

                BacnetCreatObjectData creatObjectData = new BacnetCreatObjectData
                {
                    PropertyId = BitConverter.GetBytes(val.PropertyId),
                    ApplicationDataType = (byte)applicationType,
                    Data = GetByteData(val, bacnetDevice)
                };

                var encodedData = _createObjectDataEncoder.EncodeData(creatObjectData);
                allData.AddRange(encodedData);
            }

            return allData.ToArray();
        }

        /// <summary>
        /// The table is filled on the first call and is never empty afterwards, so InitializeMap
        /// runs once per instance.
        /// </summary>
        private byte[] GetByteData(BacnetProperty propertyData, BacnetDevice bacnetDevice)
        {
            if (!_propIdEncoders.Any())
            {
                InitializeMap();
            }

            var dataToEncode = new CreateObjectData();
            dataToEncode.data = propertyData.Value;

            dataToEncode.bacnetDevice = bacnetDevice;

            // The indexer throws KeyNotFoundException for any property id not registered in
            // InitializeMap.
            return _propIdEncoders[propertyData.PropertyId].Invoke(dataToEncode);
        }

        /// <summary>
        /// Five property ids are supported; ids 43 and 41 are registered by number and use the
        /// string encoder and the unsigned-integer encoder. A second call would throw on the
        /// duplicate keys, which the empty check in GetByteData prevents.
        /// </summary>
        private void InitializeMap()
        {
            _propIdEncoders.Add((uint)BacnetPropertyType.ObjectName, EncodeStringData);
            _propIdEncoders.Add((uint)BacnetPropertyType.Description, EncodeDescription);
            _propIdEncoders.Add(43u, EncodeStringData);
            _propIdEncoders.Add(41u, EncodeUint);
            _propIdEncoders.Add((uint)BacnetPropertyType.LogDeviceObjectProperty, EncodeLogDeviceObjectProperty);
        }

        private byte[] EncodeLogDeviceObjectProperty(CreateObjectData createObjectData)
        {
            ApplicationDatatypeDeformater byteConverter = new ApplicationDatatypeDeformater();
            // The value text is converted by the deformatter as a device-object-property
            // reference.
            return byteConverter.Deformat(createObjectData.data, ApplicationDatatypes.AdtDeviceObjectPropertyReference).ToArray();
        }

        private byte[] EncodeUint(CreateObjectData createObjectData)
        {
            // Produces four bytes in host byte order, and the text must be a valid unsigned
            // integer, so "12" becomes 0C 00 00 00 on a little-endian host.
            return BitConverter.GetBytes(uint.Parse(createObjectData.data));
        }

        private byte[] EncodeStringData(CreateObjectData createObjectData)
        {
            // The text is always UTF-8 here, whatever byte order the device uses.
            var values = System.Text.Encoding.UTF8.GetBytes(createObjectData.data);
            var frStringData = _createObjectDataEncoder.EncodeData(new FrString
            {
                Length = BitConverter.GetBytes(values.Length)
            });

            // The total adds 8 bytes to the payload length; for example "Zone1" is 5 UTF-8 bytes,
            // which gives a total of 13.
            var totalBytes = (uint)(values.Length + 1 + 4 + 1 + 1 + 1);

            var stringType = new StringData
            {
                FrString = frStringData,
                Data = values,
                TotalBytes = BitConverter.GetBytes(totalBytes)
            };

            return _createObjectDataEncoder.EncodeData(stringType);
        }

        private byte[] EncodeDescription(CreateObjectData createObjectData)
        {
            byte[] values;

            // Big-endian devices get UTF-8. Every other endian value gets Encoding.Unicode, which
            // is UTF-16 little-endian with two bytes per basic character, so "Pump" is 4 bytes as
            // UTF-8 and 8 bytes as UTF-16.
            if (createObjectData.bacnetDevice.EndianType == Endian.BigEndian)
            {
                values = System.Text.Encoding.UTF8.GetBytes(createObjectData.data);
            }
            else
            {
                values = System.Text.Encoding.Unicode.GetBytes(createObjectData.data);
            }

            var frStringData = _createObjectDataEncoder.EncodeData(new FrString
            {
                Length = BitConverter.GetBytes(values.Length)
            });

            // With the same fixed 8-byte addition as EncodeStringData, "Pump" totals 12 on a
            // big-endian device and 16 otherwise.
            var totalBytes = (uint)(values.Length + 1 + 4 + 1 + 1 + 1);

            var stringType = new StringData
            {
                FrString = frStringData,
                Data = values,
                TotalBytes = BitConverter.GetBytes(totalBytes)
            };

            return _createObjectDataEncoder.EncodeData(stringType);
        }
    }
}
