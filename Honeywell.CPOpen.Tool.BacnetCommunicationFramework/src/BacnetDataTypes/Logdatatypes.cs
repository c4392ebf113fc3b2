namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    /// <summary>
    /// Values are the choice numbers of a trend log record's datum, and they must stay in this
    /// order to decode correctly.
    /// </summary>
    public enum Logdatatypes
    {
        /// <summary>
        /// This part of message will be sent when a Trend object is disabled, or when it is enabled for
        /// only a portion of the Logging Period. In the latter case, this message shall be sent at the 
        /// beginning of the period for which Logging is disabled.
        /// </summary>
        ldtLogDisabled = 0,
        /// <summary>
        /// Purged trendobject
        /// </summary>
        ldtBufferPurged = 1,
        /// <summary>
        /// this data type has set/resetted datatype.
        /// </summary>
        ldtBoolean = 2,
        /// <summary>
        /// this data type has float value.
        /// </summary>
        ldtReal = 3,
        /// <summary>
        /// this data type has Enum value.
        /// </summary>
        ldtEnum = 4,
        /// <summary>
        /// this data type has Unsigned integer value
        /// </summary>
        ldtUnsigned = 5,
        /// <summary>
        /// this data type has signed integer value.
        /// </summary>
        ldtSigned = 6,
        /// <summary>
        /// this data type has 1 or 0 datatype.
        /// </summary>
        ldtBitstring = 7,
        /// <summary>
        /// this data type has null datatype
        /// </summary>
        ldtNull = 8,
        /// <summary>
        /// Marks a record that holds an error instead of a value.
        /// </summary>
        ldtFailure = 9,
        /// <summary>
        /// this data type has timestamp schange
        /// </summary>
        ldtTimeChange = 10,
        /// <summary>
        /// any data type
        /// </summary>
        ldtAny = 11,
        /// <summary>
        /// trending is enabled
        /// </summary>
        ldtLogEnabled = 12
    }
}
