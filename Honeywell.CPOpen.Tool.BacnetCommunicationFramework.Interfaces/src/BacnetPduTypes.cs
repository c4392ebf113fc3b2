/*
 * Numbers the BACnet APDU types 0 to 7, matching the standard's PDU type codes for requests,
 * acknowledgements, errors, rejects and aborts.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public enum BacnetPduTypes
    {
        ConfReqPdu = 0x00,
        UnconfReqPdu = 0x01,        
        SimpleAckPdu = 0x02,
        ComplexAckPdu = 0x03, 
        SegmentAckPdu = 0x04
	    ,ErrorPdu = 0x05 
	    ,RejectPdu = 0x06
	    ,AbortPdu = 0x07
    }
}
