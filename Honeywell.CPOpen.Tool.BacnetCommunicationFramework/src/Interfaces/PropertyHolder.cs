/*
 * Lists the response types a decode coordinator factory is asked for. It also has an internal enum
 * that tells a confirmed private transfer response apart from a received unconfirmed transfer.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public enum ResponseType
    {
        Iam,
        Read,
        ReadMultiple,
        SimpleAckRespone,
        CreateObject,
        FileReadResponse,
        ReadRange,
        EventInformation,
        AlarmInformation
    }

    enum PrivateTransferResponseDataType
    {
        ConfirmedPrivateTransferResponse,
        UnconfirmedPrivateTransferRecieved,
    }
}
