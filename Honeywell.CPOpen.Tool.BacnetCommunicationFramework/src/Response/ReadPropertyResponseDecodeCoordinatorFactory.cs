/*
 * Picks the read-property response decode coordinator that supports a given response type. All
 * coordinators are resolved from the IoC container once, at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    public class ReadPropertyResponseDecodeCoordinatorFactory : IReadPropertyResponseDecodeCoordinatorFactory
    {
        private readonly IEnumerable<IReadPropertyResponseDecodeCoordinator> _responseDecodeCoordinators;

        public ReadPropertyResponseDecodeCoordinatorFactory()
        {
            // This resolves every registered implementation once; coordinators registered later
            // are not seen.
            _responseDecodeCoordinators = InversionOfControlWrapper.GetInstance()
                .CreateAll<IReadPropertyResponseDecodeCoordinator>();
        }

        /// <summary>
        /// Returns the first coordinator, in the order the container returned them, whose
        /// DoesSupport accepts the type, or null if none does.
        /// </summary>
        public IReadPropertyResponseDecodeCoordinator Create(ResponseType responseType)
        {
            return
                _responseDecodeCoordinators.FirstOrDefault(
                    x => x.DoesSupport(responseType));
        }
    }
}
