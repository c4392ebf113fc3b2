/*
 * Selects the transport, BACnet/IP or MS/TP, used when communication starts.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public enum ConnectionType
    {
        Ip = 0x1,
        Mstp = 0x2
    }
}
