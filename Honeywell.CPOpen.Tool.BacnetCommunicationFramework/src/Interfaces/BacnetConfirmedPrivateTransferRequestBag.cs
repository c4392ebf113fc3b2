using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// Class to hold the value return from dll.
    /// </summary>
    public class BacnetConfirmedPrivateTransferRequestBag
    {
        /// <summary>
        /// Gets and Sets the Request object.
        /// </summary>
        public BacnetRequestToken BacnetRequestToken
        {
            // Both properties are plain auto-properties with no constructor, so either stays null
            // until a caller assigns it.
            get; set;
        }

        /// <summary>
        /// Holds the Bacnet property information.
        /// </summary>
        public BacnetPrivateRequest BacnetPrivateRequest
        {
            get;
            set;
        }
    }
}
