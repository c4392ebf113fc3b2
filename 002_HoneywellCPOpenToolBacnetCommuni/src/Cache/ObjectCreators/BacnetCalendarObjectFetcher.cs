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
    }
}
