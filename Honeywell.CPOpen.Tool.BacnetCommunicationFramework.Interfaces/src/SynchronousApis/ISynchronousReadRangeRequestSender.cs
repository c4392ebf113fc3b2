namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis
{
    /// <summary>
    /// This class defines the interface to Read Trend Log Buffer.
    /// </summary>
    public interface ISynchronousReadRangeRequestSender
    {
        /// <summary>
        /// To Read range of values from a device's trend Log.
        /// </summary>
        /// <param name="deviceInstance">The Device's Instance Id for which the read is requested.</param>
        /// <param name="objectId">The device's trend log Object Id.</param>
        /// <param name="refIndex">The stating index of the trend log buffer.</param>
        /// <param name="count">The number of records or the count of items to be read after the ref.Index.</param>
        /// <returns>The device's trend log values in JSON format, null for failure.</returns>
        string ReadTrendLogBuff(uint deviceInstance, uint objectId, int refIndex, int count);
    }
}
