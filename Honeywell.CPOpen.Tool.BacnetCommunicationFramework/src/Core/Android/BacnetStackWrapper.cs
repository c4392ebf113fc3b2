/*
 * Implements IBacnetStackWrapper by forwarding to the static native binding in
 * BacnetStackWin32Wrapper. Most request and read methods share one process-wide lock, so native
 * calls do not overlap, and they return the request id the stack issues. A response payload is
 * read later with ReadResponse, once the callback registered through RegisterCallBackForEvents has
 * reported its id and length. Several interface members throw NotImplementedException or do
 * nothing.
 */
using System;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android
{
    public class BacnetStackWrapper : IBacnetStackWrapper
    {
        /// <summary>
        /// Equal to uint.MaxValue; paired with a low limit of 0 it covers every device instance.
        /// </summary>
        private const uint BroadCastRange = 0xFFFFFFFF;
        /// <summary>
        /// Static, so that every instance of this class is serialized against the same native
        /// stack.
        /// </summary>
        private static readonly object LockforStack = new object();

        /// <summary>
        /// Reaches an empty method, so the window handle has no effect.
        /// </summary>
        public void RegisterWindowForEvents(IntPtr windowHandle)
        {
            BacnetStackWin32Wrapper.RegisterClientSideWindow(windowHandle);
        }

        public void SendWhoIs()
        {
            lock (LockforStack)
            {
                BacnetStackWin32Wrapper.SendWhoIs(0, BroadCastRange);
            }
        }

        public void SendWhoIs(uint lowLimit, uint highLimit)
        {
            lock (LockforStack)
            {
                uint low = lowLimit;
                uint high = highLimit;
                // Limits given in reverse order are swapped: SendWhoIs(100, 5) sends a range of 5
                // to 100.
                if (lowLimit > highLimit)
                {
                    high = lowLimit;
                    low = highLimit;
                }

                BacnetStackWin32Wrapper.SendWhoIs(low, high);
            }
        }

        /// <summary>
        /// Only device.InstanceId is used from the device; the reply is matched by the returned
        /// request id.
        /// </summary>
        public int SendReadPropertyRequest(
            BacnetDevice device,
            uint objectId,
            uint propertyId,
            int arrayIndex)
        {
            lock (LockforStack)
            {
                var iRequestId =
                    BacnetStackWin32Wrapper.SendReadRequest(
                        device.InstanceId,
                        objectId,
                        propertyId,
                        arrayIndex);
                return iRequestId;
            }
        }

        public int SendReadRangeRequest(uint device, uint objectId, uint propertyId, int index, byte[] data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The data bytes are copied into an array and passed from their first element, so an empty
        /// sequence throws.
        /// </summary>
        public int SendWritePropertyRequest(
            BacnetDevice device,
            uint objectId,
            uint propertyId,
            int arrayIndex,
            uint datatypeid,
            System.Collections.Generic.IEnumerable<byte> data)
        {
            lock (LockforStack)
            {
                var iRequestId =
                    BacnetStackWin32Wrapper.SendWriteRequest(
                        device.InstanceId,
                        objectId,
                        propertyId,
                        datatypeid,
                        arrayIndex,
                        data);
                return iRequestId;
            }
        }

        /// <summary>
        /// DataBytes is passed from its first element, together with NoOfInitialProperties.
        /// </summary>
        public int CreateBacnetObject(
            BacnetDevice deviceToSendRequest,
            CreatObjectParams creatObjectParams)
        {
            lock (LockforStack)
            {
                var iRequestId = BacnetStackWin32Wrapper.CreateBacnetObject(
                    deviceToSendRequest.InstanceId,
                    creatObjectParams.ObjectId,
                    creatObjectParams.NoOfInitialProperties,
                    creatObjectParams.DataBytes);
                return iRequestId;
            }
        }

        public int DeleteObject(uint deviceInstance, uint objectId)
        {
            throw new NotImplementedException();
        }

        public int ReadBacnetFile(
            BacnetDevice device,
            uint fileinstance,
            BacnetFileAccessType accessmethod,
            uint start,
            uint count)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The access method is fixed at 0 inside SendAutomicWriteRequest, so only startIndex and
        /// byteCount choose the range.
        /// </summary>
        public int SendFileWriteRequest(
            uint deviceid, 
            uint fileinstance, 
            uint startIndex, 
            uint byteCount, 
            byte[] byteData)
        {
            lock (LockforStack)
            {
                var requestId = BacnetStackWin32Wrapper.SendAutomicWriteRequest(
                    deviceid,
                    fileinstance,
                    startIndex,
                    byteCount,
                    byteData);
                return requestId;
            }
        }

        public int SendReinitializeDevice(uint deviceId, string password, ushort state)
        {
            // Unlike the other senders, this call is not made under LockforStack.
            return BacnetStackWin32Wrapper.SendReinitializeDevice(deviceId, password, state);
        }

        public void SendTimeSync(uint deviceInstance, bool sendUtctime)
        {
            throw new NotImplementedException();
        }

        public int GetAlarmInformation(uint device)
        {
            throw new NotImplementedException();
        }

        public int GetEventInformation(uint objectId, uint device)
        {
            throw new NotImplementedException();
        }

        public byte[] ReadResponse(int requestId, int length)
        {
            lock (LockforStack)
            {
                // A length of zero or less is raised to 1 so that buffer[0] exists for the native
                // read by reference; for example, a length of 0 gives a 1-byte buffer.
                if (length <= 0)
                {
                    length = 1;
                }
                var buffer = new byte[length];
                BacnetStackWin32Wrapper.ReadResponseDataRaw(requestId, ref buffer);
                return buffer;
            }
        }

        public byte[] ReadPrivateData(int dataQueueIndex, int length)
        {
            lock (LockforStack)
            {
                // Length is not clamped here, so a length of 0 makes the buffer[0] reference throw
                // IndexOutOfRangeException.
                var buffer = new byte[length];
                BacnetStackWin32Wrapper.ReadPrivateTransferDataRaw(dataQueueIndex, ref buffer);
                return buffer;
            }
        }

        public void RegisterSendWhoIsCallback(Action<int, uint> sendWhoIsCallback)
        {
            throw new NotImplementedException();
        }

        public void RegisterReadWriteCallback(Action<int, uint, int> readWriteCallback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true whatever happens in the native stack.
        /// </summary>
        public bool Initialize(uint ipAddress, uint subnetMask, ushort bacnetPortNumber)
        {
            BacnetStackWin32Wrapper.Initialize(ipAddress, subnetMask, bacnetPortNumber);
            return true;
        }

        public int BacstackReadMultipleRequest(BacnetDevice deviceToSendRequest, string requestString)
        {
            lock (LockforStack)
            {
                int iRequestId = BacnetStackWin32Wrapper.SendReadPropertyMultipleRequest(deviceToSendRequest.InstanceId, requestString);
                return iRequestId;
            }
        }

        /// <summary>
        /// connectionType is not inspected, and the subnet mask is passed as 0.
        /// </summary>
        public bool Initialize(ConnectionType connectionType, uint ipAddress, ushort bacnetPortNumber)
        {
            // Not Supporting Mstp on android.
            BacnetStackWin32Wrapper.Initialize(ipAddress, 0, bacnetPortNumber);
            return true;
        }

        public void BacstackUnconfirmedPrivateTransferRequest(BacnetDevice deviceToSendRequest, PrivateTransferData privateTransferData)
        {
            lock (LockforStack)
            {
                // Params is passed from element 0, so an empty array throws. The call reaches the
                // stub, which sends nothing.
                var data = privateTransferData.Params;
                BacnetStackWin32Wrapper.BacnetPrivateTransferRequest(
                    deviceToSendRequest.InstanceId,
                    (uint)privateTransferData.VendorId,
                    (uint)privateTransferData.ServiceCode,
                    ref data[0],
                    privateTransferData.ParamsLength,
                    isConfirmedTransfer: false);
            }
        }

        public int BacstackConfirmedPrivateTransferRequest(BacnetDevice deviceToSendRequest, PrivateTransferData privateTransferData)
        {
            lock (LockforStack)
            {
                var data = privateTransferData.Params;
                // The stub always returns 1, so this method returns 1.
                var returnValue = BacnetStackWin32Wrapper.BacnetPrivateTransferRequest(
                    deviceToSendRequest.InstanceId,
                    (uint)privateTransferData.VendorId,
                    (uint)privateTransferData.ServiceCode,
                    ref data[0],
                    privateTransferData.ParamsLength,
                    isConfirmedTransfer: true);
                return returnValue;
            }
        }

        public bool Initialize(ConnectionType connectionType)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Stops the native stack; it does not take LockforStack.
        /// </summary>
        public void Deinitize()
        {
            BacnetStackWin32Wrapper.DeInitialize();
        }

        public void InitializeBacnetStackProperties(System.Collections.Generic.IEnumerable<byte> data, string mstpComPort)
        {
            var writeData = data.ToList().ToArray();
        }

        public int ModifyBacnetStackProperties(uint propertyId, byte[] data)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void PauseCommunication()
        {
        }
        
        /// <summary>
        /// Always reports false without doing anything.
        /// </summary>
        public bool ResumeCommunication()
        {
            return false;
        }

        /// <summary>
        /// Stores the handler in the static binding, which replaces any earlier handler for every
        /// instance of this class.
        /// </summary>
        public void RegisterCallBackForEvents(Action<int, uint, int, int> processCallback)
        {
            BacnetStackWin32Wrapper.RegisterCallBackForEvents(processCallback);
        }
    }
}
