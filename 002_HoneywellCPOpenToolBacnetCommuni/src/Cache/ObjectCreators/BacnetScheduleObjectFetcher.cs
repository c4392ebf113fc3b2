using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.ObjectCreators
{
    /// <summary>
    /// Answers only for schedule objects.
    /// </summary>
    internal class BacnetScheduleObjectFetcher : IBacnetObjectFetcher
    {
        public bool DoesSupport(BacnetObjectType bacnetObjectType)
        {
            return bacnetObjectType == BacnetObjectType.Schedule;
        }
    }
}
