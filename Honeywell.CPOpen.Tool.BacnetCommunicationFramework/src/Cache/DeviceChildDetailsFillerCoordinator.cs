/*
 * Routes child-object requests for a BACnet device to the first fetcher that supports the
 * requested object type. The constructor pulls every registered IBacnetObjectFetcher from the IoC
 * container once and keeps them as a list. GetChild and CreateChild each scan that list in
 * registration order, so when two fetchers support the same type only the first is ever used. An
 * unsupported type makes GetChild return null and makes CreateChild return without doing anything.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using System.Linq;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public class DeviceChildDetailsFillerCoordinator : IDeviceChildDetailsFillerCoordinator
    {
        /// <summary>
        /// Filled once at construction and only read afterwards, so fetchers registered later are
        /// not seen.
        /// </summary>
        private readonly IList<IBacnetObjectFetcher> _listOfbacnetObjectFectchers;

        public DeviceChildDetailsFillerCoordinator()
        {
            var bacnetObjectFetchers = InversionOfControlWrapper.GetInstance().CreateAll<IBacnetObjectFetcher>();
            if (bacnetObjectFetchers == null)
            {
                return;
            }

            _listOfbacnetObjectFectchers = bacnetObjectFetchers.ToList();
        }

        public BacnetObject GetChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            // A linear search on every call; the order of the list decides which fetcher wins.
            var bacnetObjectFetcher = _listOfbacnetObjectFectchers.FirstOrDefault(x => x.DoesSupport(bacnetObjectType));
            if (bacnetObjectFetcher == null)
            {
                return null;
            }

            return bacnetObjectFetcher.GetChild(device, bacnetObjectType, childInstanceId);
        }

        public void CreateChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            // Uses the same selection rule as GetChild, so the fetcher that creates a child is the
            // one that will later return it.
            var bacnetObjectFetcher = _listOfbacnetObjectFectchers.FirstOrDefault(x => x.DoesSupport(bacnetObjectType));
            if (bacnetObjectFetcher == null)
            {
                return;
            }

            bacnetObjectFetcher.CreateChild(device, bacnetObjectType, childInstanceId);
        }
    }
}
