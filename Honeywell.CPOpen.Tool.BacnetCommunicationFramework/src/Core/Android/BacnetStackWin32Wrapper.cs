/*
 * Binds C# calls to a native BACnet stack shared library and relays its callbacks back into
 * managed code. Initialize must run first: it registers a managed callback with the native side,
 * writes the stack properties, then starts the stack. Outgoing requests are thin pass-throughs
 * that return the request id issued by the native side. Results arrive later through
 * CallbackForAndroid, which forwards each message code to the single handler set by
 * RegisterCallBackForEvents; the payload is then fetched with ReadResponseDataRaw. All state is
 * static, so the process has one stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android
{
    internal static class BacnetStackWin32Wrapper
    {
        /// <summary>
        /// Message codes that the native side passes as the first callback argument;
        /// CallbackForAndroid switches on them.
        /// </summary>
        private const int WmUserIamNew = 0x8001;
        private const int WmUserRpResp = 0x8002;
        private const int WmUserRpmResp = 0x8003;
        private const int WmUserWriteResp = 0x8004;
        private const int AtominFileWriteResponse = 0x8005;
        private const int WmUserCptResp = 0x8006;
        private const int WmUserUcptRec = 0x8007;
        private const int WmUserPackTimeout = 0x8008;
        private const int WmUserCoResp = 0x8009;

        private static bool readPropertyResponseReceived;
        private static bool readPropertyMultipleResponseReceived;
        private static bool writeResponseReceived;
        private static int rpmBufferlength;
        private static int rpBufferLength;

        /// <summary>
        /// The one managed receiver for stack events; each RegisterCallBackForEvents call replaces
        /// the previous one. Its arguments are the message code, a uint, a request id and a
        /// response length.
        /// </summary>
        private static Action<int, uint, int, int> _processCallback;

        /// <summary>
        /// Held in a static field so that the delegate handed to native code as a function pointer
        /// stays reachable and is not garbage-collected while the stack may still call it.
        /// </summary>
        private static BacstackCallbackForAndroid _callbackForAndroid;

        /// <summary>
        /// Native callback shape: an int message code, then a uint and an int whose meaning depends
        /// on the code, as CallbackForAndroid decodes them.
        /// </summary>
        public delegate void BacstackCallbackForAndroid(int param1, uint requestId, int requestLength);

        public static event EventHandler<uint> DeviceDiscovered;

        [DllImport("CpoBacStackForAndroid.so")]
        public static extern void Htsl_RegisterCallBackToApp(IntPtr Callback);

        public static int Initialize(uint ipAddress, uint subnetMask, ushort bacnetPortNumber)
        {
            // The callback is registered before the stack starts, so no early native event finds
            // it unset.
            _callbackForAndroid = new BacstackCallbackForAndroid(CallbackForAndroid);
            Htsl_RegisterCallBackToApp(Marshal.GetFunctionPointerForDelegate(_callbackForAndroid));
            // Only the address of the first byte of this 10-byte buffer reaches native code.
            byte[] dataPointer = new byte[10];
            BACStack_WriteStackProperties(ref dataPointer[0], "123", 4, ipAddress, subnetMask, bacnetPortNumber);
            // Stack properties must be written before BacstackInitialize starts the stack.
            BacstackInitialize(1);
            // Returns 1 whatever the native calls did.
            return 1;
        }

        [DllImport("CpoBacStackForAndroid.so")]
        public static extern void BACStack_WriteStackProperties(ref byte dataPointer, string comPortString, int comPortStringLength, uint ipaddress, uint subnetMask, ushort bacnetPortNumber);

        [DllImport("CpoBacStackForAndroid.so")] // Datalink layer
        public static extern void BacstackInitialize(int data);

        /// <summary>
        /// Translates native arguments into the four-slot managed callback. A slot with no meaning
        /// for a message is filled with int.MinValue or uint.MaxValue.
        /// </summary>
        private static void CallbackForAndroid(int messageType, uint responseLength, int requestId)
        {
            switch (messageType)
            {
                // The third native argument is moved into the uint slot, and both int slots are
                // filled with int.MinValue.
                case WmUserIamNew: // New IAm was received
                    if (_processCallback != null)
                    {
                        _processCallback(WmUserIamNew, (uint)requestId, int.MinValue, int.MinValue);
                    }
                    break;
                // The request id goes into the third slot, so a handler can match the timed-out
                // request.
                case WmUserPackTimeout: // Packet Time out
                    if (_processCallback != null)
                    {
                        _processCallback(WmUserPackTimeout, uint.MaxValue, requestId, int.MinValue);
                    }
                    break;
                // Response messages pass the native int as the request id and the native uint as
                // the response length. Unlike IAm and timeout, these cases call the handler
                // without a null check.
                case WmUserRpResp:
                    _processCallback(WmUserRpResp, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                case WmUserRpmResp:
                    _processCallback(WmUserRpmResp, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                case WmUserWriteResp:
                    _processCallback(WmUserWriteResp, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                case WmUserCptResp:
                    _processCallback(WmUserCptResp, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                case AtominFileWriteResponse:
                    _processCallback(AtominFileWriteResponse, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                case WmUserCoResp:
                    _processCallback(WmUserCoResp, uint.MaxValue, (int)requestId, (int)responseLength);
                    break;
                // UcptRec and any unknown code are dropped without notifying the handler.
                case WmUserUcptRec:
                    break;
                default: break;
            }
        }

        [DllImport("CpoBacStackForAndroid.so")] // Datalink layer
        public static extern void BacstackDeInitialize();
        /// <summary>
        /// Stops the native stack.
        /// </summary>
        public static void DeInitialize()
        {
            BacstackDeInitialize();
        }
        #region WHO-IS

        [DllImport("CpoBacStackForAndroid.so")]
        public static extern void TransmitWhoIs(uint lowinst, uint highinst);

        /// <summary>
        /// The limits are passed on unchanged; BacnetStackWrapper orders them before calling here.
        /// </summary>
        public static void SendWhoIs(uint lowLimit, uint highLimit)
        {
            TransmitWhoIs(lowLimit, highLimit);
        }

        /// <summary>
        /// Has no effect here, because events arrive through the registered native callback
        /// instead.
        /// </summary>
        public static void RegisterClientSideWindow(IntPtr hWind)
        {
        }
        #endregion

        #region Read Property
        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BacstackReadRequest(uint deviceInstance, uint objectId, uint propertyId, int arrayIndex);

        /// <summary>
        /// Returns the request id that the native side assigned; the reply is later matched to it
        /// through the callback.
        /// </summary>
        public static int SendReadRequest(uint deviceInstanceId, uint objectId, uint propertyId, int arrayIndex)
        {
            return BacstackReadRequest(deviceInstanceId, objectId, propertyId, arrayIndex);
        }
        #endregion

        #region ReadProperty Multiple
        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BacstackReadMultipleRequest(uint device, string requestData);

        /// <summary>
        /// The request string is passed as built by the caller; this method does not check it.
        /// </summary>
        public static int SendReadPropertyMultipleRequest(uint deviceInstanceId, string requestData)
        {
            return BacstackReadMultipleRequest(deviceInstanceId, requestData);
        }

        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BACStack_WriteRequest(uint device, uint objid, uint propid, uint datatypeId, int arrayIndex, ref byte value);

        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int ReadDataRaw(int reqId, ref byte buf);

        #endregion

        /// <summary>
        /// Native code writes starting at buffer[0] and receives only that address. The array must
        /// therefore be non-empty and large enough for the response.
        /// </summary>
        public static int ReadResponseDataRaw(int requestId, ref byte[] buffer)
        {
            return ReadDataRaw(requestId, ref buffer[0]);
        }

        /// <summary>
        /// Uses the same native read as ReadResponseDataRaw, keyed by a data index instead of a
        /// request id.
        /// </summary>
        public static int ReadPrivateTransferDataRaw(int dataIndex, ref byte[] buffer)
        {
            return ReadDataRaw(dataIndex, ref buffer[0]);
        }

        #region Private Transfer
        /// <summary>
        /// Sends nothing to the native stack and always returns 1.
        /// </summary>
        public static int BacnetPrivateTransferRequest(uint deviceId, uint vendorid, uint serviceCode, ref byte parameterData, int noOfBytes, bool isConfirmedTransfer)
        {
            return 1;
        }
        #endregion

        #region Write Property

        /// <summary>
        /// Copies the bytes into an array and passes a reference to its first element. Empty input
        /// throws IndexOutOfRangeException at data[0].
        /// </summary>
        public static int SendWriteRequest(uint deviceInstance, uint objectId, uint propertyId, uint datatypeid,
            int arrayindex, IEnumerable<byte> byteData)
        {
            var data = byteData.ToArray();
            var requestId = BACStack_WriteRequest(deviceInstance, objectId, propertyId, datatypeid, arrayindex, ref data[0]);
            return requestId;
        }
        #endregion Write Property

        /// <summary>
        /// Replaces any handler registered before.
        /// </summary>
        public static void RegisterCallBackForEvents(Action<int, uint, int, int> processCallback)
        {
            _processCallback = processCallback;
        }

        #region re-initiated 
        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BACStack_ReinitializeDevice(uint device, string pass, ushort state);

        /// <summary>
        /// Returns the native request id without any checks.
        /// </summary>
        public static int SendReinitializeDevice(uint deviceId, string password, ushort state)
        {
            return BACStack_ReinitializeDevice(deviceId, password, state);
        }
        #endregion

        #region Automic file write service 
        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BACStack_Atomicwritefile(uint deviceid, uint fileinstance, uint accessmethod, uint start, uint count, ref byte data);

        // Call BACStack_Atomicwritefile with accessmethod as 0
        public static int SendAutomicWriteRequest(uint deviceid, uint fileinstance, uint startIndex, uint byteCount, byte[] byteData)
        {
            // The caller's array itself is handed to native code, not a copy; it must be
            // non-empty.
            var data = byteData;
            var requestId = BACStack_Atomicwritefile(deviceid, fileinstance, 0, startIndex, byteCount, ref data[0]);
            return requestId;
        }
        #endregion

        #region Create Bacnet Object
        [DllImport("CpoBacStackForAndroid.so")]
        public static extern int BACStack_CreateObject(uint device, uint objectId, uint noOfInitialProps, ref byte value);

        /// <summary>
        /// Only the address of value[0] is passed, so value must hold all the initial property
        /// bytes noOfInitialProps refers to.
        /// </summary>
        public static int CreateBacnetObject(uint device, uint objectId, uint noOfInitialProps, byte[] value)
        {
            return BACStack_CreateObject(device, objectId, noOfInitialProps, ref value[0]);
        }
        #endregion
    }
}
