/*
 * Creates or looks up a child object of a device by object type and instance ID. DoesSupport lets
 * a caller pick, among several fetchers, the one that handles a given object type before calling
 * CreateChild or GetChild.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public interface IBacnetObjectFetcher
    {
        BacnetObject CreateChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId);


        BacnetObject GetChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId);

        /// <summary>
        /// used to specify the responsibilites of each fetch.
        /// </summary>
        /// <param name="bacnetObjectType"></param>
        /// <returns></returns>
        bool DoesSupport(BacnetObjectType bacnetObjectType);
    }
}
