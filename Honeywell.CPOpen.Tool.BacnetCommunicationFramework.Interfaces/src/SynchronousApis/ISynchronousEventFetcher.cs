namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis
{
    /// <summary>
    /// This interface lets the clients fetch notifications(events and alarms)
    /// </summary>
    public interface ISynchronousEventFetcher
    {
        /// <summary>
        /// To Get the event information of a particular device.  
        /// </summary>
        /// <param name="deviceInstance">The device Instance Id of the device.</param>
        /// <returns>Event informations in the form of json if any points are configured, results in Empty string if not </returns>
        string GetEventInformation(uint deviceInstance);

        /// <summary>
        /// To Get the alarm Information  of a particular device.
        /// </summary>
        /// <param name="deviceInstance">The device Instance Id of the device.</param>
        /// <returns>Alarm informations in the form of json if any points are configured, results in Empty string if not</returns>
        string GetAlarmInformation(uint deviceInstance);
    }
}
