namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Sets up BACnet communication over the given local address; the result reports success.
    /// </summary>
    public interface IBacnetCommunicationInitialiser
    {
        /// <summary>
        /// Initialise the communication on the given address
        /// </summary>
        /// <param name="ipAddress">IP address</param>
        bool Initialise(string ipAddress);
    }
}
