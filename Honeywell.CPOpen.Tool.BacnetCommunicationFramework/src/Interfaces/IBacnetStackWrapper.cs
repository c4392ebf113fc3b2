/*
 * Declares the operations a BACnet stack wrapper offers: startup and shutdown, pausing and
 * resuming, device discovery, property, range, file and object requests, device reinitialization,
 * time sync, alarm and event queries, and private transfers. Results come back through the
 * registered callbacks or a window handle. Most requests return an int. Response bytes are fetched
 * separately with ReadResponse or ReadPrivateData, passing an int and a length.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetStackWrapper
    {
        void RegisterCallBackForEvents(Action<int, uint, int, int> processCallback);

        void InitializeBacnetStackProperties(IEnumerable<byte> data, string mstpComPort);
        int ModifyBacnetStackProperties(uint propertyId, byte[] data);
        /// <summary>
        /// This overload takes only a connection type. The next overload takes the IP address,
        /// subnet mask and port as raw numbers.
        /// </summary>
        bool Initialize(ConnectionType connectionType);
        bool Initialize(uint ipAddress, uint subnetMask, ushort bacnetPortNumber);
        void Deinitize();
        void PauseCommunication();
        bool ResumeCommunication();
        void RegisterWindowForEvents(IntPtr windowHandle);
        void SendWhoIs();
        void SendWhoIs(uint lowLimit, uint highLimit);
        int SendReadPropertyRequest(BacnetDevice device, uint objid, uint propid, int aindex);
        int SendReadRangeRequest(uint device, uint objectId, uint propertyId, int index, byte[] data);
        /// <summary>
        /// The properties to read are passed as a single request string rather than as separate
        /// ids.
        /// </summary>
        int BacstackReadMultipleRequest(BacnetDevice device, string requestString);
        /// <summary>
        /// Takes a request id and the number of bytes to return.
        /// </summary>
        byte[] ReadResponse(int requestId, int length);
        int SendWritePropertyRequest(BacnetDevice device, uint objectId, uint propertyId, int arrayIndex, uint datatypeid, IEnumerable<byte> data);

        int CreateBacnetObject(BacnetDevice deviceToSendRequest, CreatObjectParams creatObjectParams);

        int DeleteObject(uint deviceInstance, uint objectId);

        int ReadBacnetFile(BacnetDevice device, uint fileinstance, BacnetFileAccessType accessmethod, uint start, uint count);
        int SendFileWriteRequest(uint deviceid, uint fileinstance, uint startIndex, uint byteCount, byte[] byteData);

        int SendReinitializeDevice(uint deviceId, string password, ushort state);

        void SendTimeSync(uint deviceInstance, bool sendUtctime);

        int GetAlarmInformation(uint device);
        int GetEventInformation(uint objectId, uint device);

        /// <summary>
        /// The unconfirmed transfer returns nothing. The confirmed transfer returns an int.
        /// </summary>
        void BacstackUnconfirmedPrivateTransferRequest(BacnetDevice deviceToSendRequest,
                                                                PrivateTransferData privateTransferData);
        int BacstackConfirmedPrivateTransferRequest(BacnetDevice deviceToSendRequest,
                                                                   PrivateTransferData privateTransferData);
        /// <summary>
        /// Takes a data queue index and the number of bytes to return.
        /// </summary>
        byte[] ReadPrivateData(int dataQueueIndex, int length);

        void RegisterSendWhoIsCallback(Action<int, uint> sendWhoIsCallback);
        void RegisterReadWriteCallback(Action<int, uint, int> readWriteCallback);

    }
}
