namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    /// <summary>
    /// Values of <see cref="TimeStamp.Type"/>: which field holds the stamp.
    /// </summary>
    public static class TimeStampType
    {
        /// <summary>A time of day, in Time.</summary>
        public const int Time = 0;

        /// <summary>A sequence number, in Sequence.</summary>
        public const int Sequence = 1;

        /// <summary>A date and time, in Date and Time.</summary>
        public const int DateTime = 2;
    }
}
