/*
 * Pairs a service code and vendor id with the callback PrivateTransferDataPublisher calls when
 * decoded data matches both.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    internal class PrivateTransferCallbackData
    {
        public uint ServiceCode { get; set; }

        public uint VendorId { get; set; }

        public Action<PrivateTransferData> Callback { get; set; }
    }
}
