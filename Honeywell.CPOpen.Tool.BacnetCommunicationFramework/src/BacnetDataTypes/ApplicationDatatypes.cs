using Honeywell.CPOpen.Interfaces.Common.Quality;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    /// <summary>
    /// Values match the BACnet application tag numbers up to 12. Later entries are constructed
    /// types, and the values above 250 are tool-specific.
    /// </summary>
    [IgnoreQualityCheck]
    public enum ApplicationDatatypes
    {
        AdtNull = 0,
        /// <summary>
        /// Bacnet Boolean datatype
        /// </summary>
        AdtBoolean = 1,
        /// <summary>
        /// Bacnet Unsigned datatype
        /// </summary>
        AdtUnsigned = 2,
        /// <summary>
        /// Bacnet Integer datatype
        /// </summary>
        AdtInteger = 3,
        /// <summary>
        /// Bacnet Real datatype
        /// </summary>
        AdtReal = 4,
        /// <summary>
        /// Bacnet Double datatype
        /// </summary>
        AdtDouble = 5,
        /// <summary>
        /// Bacnet OctetString datatype
        /// </summary>
        AdtOctetString = 6,
        /// <summary>
        /// Bacnet CharString datatype
        /// </summary>
        AdtCharString = 7,
        AdtBitString = 8,
        AdtEnumerated = 9,
        AdtDate = 10,
        AdtTime = 11,
        AdtObjectId = 12,
        /// <summary>
        /// 13 and 14 are not defined, so casting those raw values gives unnamed members.
        /// </summary>
        AdtAnyPrimitive = 15,
        AdtObjectList = 16,
        AdtEmptyList = 17,
        AdtAddressBinding = 18,
        AdtRecipientAddr = 19,
        AdtCalendarEntry = 20,
        AdtObjPropRef = 21,
        AdtVtSession = 22,
        AdtDestination = 23,
        AdtSessionKey = 24,
        AdtReadAccessSpec = 25,
        AdtDailySchedule = 26,
        AdtSpecialEvent = 27,
        AdtDeviceObjectReference = 28,
        AdtDeviceObjectPropertyReference = 29,
        AdtDateRange = 30,
        AdtDateTime = 31,
        AdtTimeStamp = 32,
        AdtSetpointReference = 33,
        AdtAction = 34,
        AdtEventParameter = 35,
        AdtReadAccessResult = 36,
        AdtCovSubscription = 37,
        AdtLogRecord = 38,
        AdtAlarmSummary = 39,
        AdtEventSummary = 40,
        AdtAccumulatorRecord = 41,
        AdtWriteAccessSpec = 42,
        AdtScale = 43,
        AdtPreScale = 44,
        /// <summary>
        /// Honeywell Tool specific column.
        /// </summary>
        AdtError = 255,
        /// <summary>
        /// Honeywell Tool specific column - where No Error in decoding the datatype in bacnet application layer.
        /// </summary>
        AdtNoError = 254,
        /// <summary>
        /// Honeywell Tool specific column.
        /// </summary>
        AdtSlaveList = 655
    }
}
