/*
 * Packages a private transfer for one device: the payload, whether it is the confirmed form, and
 * the callback that receives the acknowledgement of a confirmed request.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetPrivateRequest
    {
        public BacnetDevice DeviceToSendRequest { get; set; }

        public bool IsConfirmedPrivateTransfer { get; set; }

        public PrivateTransferData PrivateTransferData { get; set; }

        public Action<PrivateTransferAck> CallbackForConfirmedRequest { get; set; }
    }
}
