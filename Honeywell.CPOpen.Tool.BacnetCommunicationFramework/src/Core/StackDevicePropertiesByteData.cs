/*
 * Holds a device's configuration values in the layout returned by the stack, as raw bytes rather
 * than decoded numbers. Each property carries a PropertyOder attribute that pairs an index from 0
 * to 18 with either DataType.Byte or DataType.ByteArray.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core
{
    /// <summary>
    /// Device properties of a typical Honeywell controller as returned by Stack.
    /// </summary>
    internal class StackDevicePropertiesByteData
    {
        /// <summary>
        /// Indexes run contiguously from 0 to 18 with no gaps or repeats; a new field needs an
        /// unused index and its matching DataType.
        /// </summary>
        [PropertyOder(0, DataType.ByteArray)]
        public byte[] DeviceInstance { get; set; }
       [PropertyOder(1, DataType.ByteArray)]
        public byte[] VendorId { get; set; }
       [PropertyOder(2, DataType.Byte)]
        public byte SystemStatus { get; set; }
       [PropertyOder(3, DataType.ByteArray)]
        public byte[] BacnetPortNumber { get; set; }
       [PropertyOder(4, DataType.ByteArray)]
        public byte[] MaxApduLengthAccepted { get; set; }
       [PropertyOder(5, DataType.ByteArray)]
        public byte[] ObjectTypesSupported { get; set; }
       /// <summary>
       /// Segmentation, Windowsize, ApduRetries and the three MS/TP fields at the end are single
       /// bytes, while timeouts, addresses and network numbers are byte arrays.
       /// </summary>
       [PropertyOder(6, DataType.Byte)]
        public byte Segmentation { get; set; }
       [PropertyOder(7, DataType.Byte)]
        public byte Windowsize { get; set; }
       [PropertyOder(8, DataType.Byte)]
        public byte ApduRetries { get; set; }
       [PropertyOder(9, DataType.ByteArray)]
        public byte[] ApduTimeout { get; set; }
       [PropertyOder(10, DataType.ByteArray)]
        public byte[] ApduSegmentTimeout { get; set; }
       [PropertyOder(11, DataType.ByteArray)]
        public byte[] MaxSegAccepted { get; set; }
       [PropertyOder(12, DataType.ByteArray)]
        public byte[] IpNetworkNumber { get; set; }
       [PropertyOder(13, DataType.ByteArray)]
        public byte[] IpAddress { get; set; }
       [PropertyOder(14, DataType.ByteArray)]
        public byte[] IpSubnet { get; set; }
       [PropertyOder(15, DataType.ByteArray)]
        public byte[] MstpNetworkNumber { get; set; }
       [PropertyOder(16, DataType.Byte)]
        public byte Maxmaster { get; set; }
       [PropertyOder(17, DataType.Byte)]
        public byte Mstpstation { get; set; }
       [PropertyOder(18, DataType.Byte)]
        public byte Maxinfoframes { get; set; }
    }
}
