using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.ObjectCreators
{
    /// <summary>
    /// Answers only for calendar objects.
    /// </summary>
    internal class BacnetCalendarObjectFetcher : IBacnetObjectFetcher
    {
        public bool DoesSupport(BacnetObjectType bacnetObjectType)
        {
            return bacnetObjectType == BacnetObjectType.Calendar;
        }

        /// <summary>
        /// The device keeps no calendar children, so there is none to find.
        /// </summary>
        public BacnetObject GetChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            return null;
        }

        /// <summary>
        /// The device keeps no calendar children, so none is created.
        /// </summary>
        public BacnetObject CreateChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            return null;
        }
    }
}
