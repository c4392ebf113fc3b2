using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Settings for the stack. The IP region applies to IP connections and the Mstp region to MS/TP
    /// ones.
    /// </summary>
    public class BacnetStackProperties
    {
        /// <summary>
        /// Gets or Sets the StackDeviceInstance
        /// </summary>
        public uint StackDeviceInstance { get; set; }

        /// <summary>
        /// Gets or Sets the BacnetPortNumber
        /// </summary>
        public uint BacnetPortNumber { get; set; }

        /// <summary>
        /// Gets or Sets the MaxApduLengthAccepted 
        /// </summary>
        public int MaxApduLengthAccepted { get; set; }

        /// <summary>
        /// Gets or Sets the no of existing request retries
        /// </summary>
        public int NoOfRequestRetries { get; set; }

        #region "IP properties"

        /// <summary>
        /// Gets or Sets the IpNetworkNumber
        /// </summary>
        public int IpNetworkNumber { get; set; }

        /// <summary>
        /// Gets or Sets the IpAddress
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or Sets the IpAddressSubnetMask
        /// </summary>
        public string IpAddressSubnetMask { get; set; }

        #endregion

        #region "Mstp Properties"

        /// <summary>
        /// Gets or Sets the ComPortString
        /// </summary>
        public string ComPortString { get; set; }

        /// <summary>
        /// Gets or Sets the MstpNetworkNumber
        /// </summary>
        public int MstpNetworkNumber { get; set; }

        /// <summary>
        /// Gets or Sets the MaxMaster for mstp
        /// </summary>
        public int MaxMaster { get; set; }

        /// <summary>
        /// Gets or Sets the MstpStation
        /// </summary>
        public int Mstpstation { get; set; }

        /// <summary>
        /// Gets or Sets the ControllerResponseTime in Ms for mstp connection
        /// </summary>
        public int ControllerResponseTime { get; set; }

        /// <summary>
        /// Gets or Sets the Maxinfoframes for Mstp connection
        /// </summary>
        public byte Maxinfoframes { get; set; }

        #endregion
    }
}
